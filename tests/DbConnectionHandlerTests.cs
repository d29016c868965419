/*
 * Runs DbConnectionHandler through the Oracle client stub against the MariaDB tables that the
 * tests seed.
 */
using System.Data.Common;
using Xunit;

namespace pl_nach_kyc_console.Tests
{
    [Collection("LendingApi")]
    public class DbConnectionHandlerTests
    {
        private static DbConnectionHandler Handler()
        {
            return new DbConnectionHandler
            {
                connectionString = "Data Source=(DESCRIPTION= (ADDRESS_LIST=(ADDRESS=(PROTOCOL=TCP)(HOST=127.0.0.1)(PORT=3306))) (CONNECT_DATA=(SERVICE_NAME=lms_los))); User Id=nach ;Password=nach"
            };
        }

        [Fact]
        public void ExecuteNonQueryCountsChangedRowsAndGetRecordReadsThem()
        {
            Support.Clear();
            Support.SeedRegistration("src_1", "LN1", "C1");
            Support.SeedRegistration("src_2", "LN2", "C2");
            var handler = Handler();

            // || joins strings only because Open sets sql_mode ORACLE, since MariaDB otherwise
            // reads it as OR; here C2 becomes UC2, and both seeded rows change.
            Assert.Equal(2, handler.ExecuteNonQuery("update KARZA_KYC_DETAILS t set t.umrn_code = 'U' || t.cust_id"));
            var table = handler.GetRecord("select cust_id, umrn_code from KARZA_KYC_DETAILS order by cust_id");

            Assert.Equal(2, table.Rows.Count);
            Assert.Equal("C1", table.Rows[0]["cust_id"]);
            Assert.Equal("UC2", table.Rows[1]["umrn_code"]);
        }

        [Fact]
        public void SqlTheDatabaseRefusesIsThrownToTheCaller()
        {
            var handler = Handler();

            // MySqlConnector's exceptions derive from DbException, so the database error comes
            // through the stub unchanged.
            Assert.ThrowsAny<DbException>(() => handler.GetRecord("select * from no_such_table"));
            Assert.ThrowsAny<DbException>(() => handler.ExecuteNonQuery("update no_such_table set x = 1"));
        }
    }
}
