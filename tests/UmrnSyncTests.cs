/*
 * Seeds MariaDB and runs the built console program through Support.RunSync against the LendingApi
 * stub. The tests then check what it printed and which umrn_code columns it filled in.
 */
using System;
using System.Text.RegularExpressions;
using Xunit;

namespace pl_nach_kyc_console.Tests
{
    [Collection("LendingApi")]
    public class UmrnSyncTests
    {
        [Fact]
        public void SyncWritesEachMandatesUmrnAndPassesOverUnknownSources()
        {
            Support.Clear();
            Support.SeedRegistration("src_1", "LN1", "C1");
            Support.SeedRegistration("src_2", "LN2", "C2");
            // src_9 gets no enach.source row, so its lookup answers FAIL; it is the one
            // registration expected to print Not Completed.
            Support.SeedRegistration("src_9", "LN9", "C9");
            Support.Execute("insert into enach.source (id, mandate) values (@p0, @p1), (@p2, @p3)", "src_1", "md_1", "src_2", "md_2");
            Support.Execute("insert into enach.mandate (id, status, umrn) values (@p0, 'active', @p1), (@p2, 'active', @p3)",
                "md_1", "UMRN0001", "md_2", "UMRN0002");

            var output = Support.RunSync(LendingApiFixture.Url);

            Assert.Single(Regex.Matches(output, "-----Not Completed-----"));
            Assert.Contains("-----Process Completed-----", output);
            Assert.Equal(new object[] { "UMRN0001", "UMRN0001" }, Support.Umrns("src_1", "C1"));
            Assert.Equal(new object[] { "UMRN0002", "UMRN0002" }, Support.Umrns("src_2", "C2"));
            // Both umrn_code columns of the unknown source stay NULL.
            Assert.Equal(new object[] { DBNull.Value, DBNull.Value }, Support.Umrns("src_9", "C9"));
        }

        [Fact]
        public void SyncWithAnApiUnreachablePrintsTheErrorAndChangesNothing()
        {
            Support.Clear();
            Support.SeedRegistration("src_1", "LN1", "C1");

            // With both APIs on a closed port, the program prints the error yet still reaches
            // Process Completed.
            var output = Support.RunSync("http://127.0.0.1:1/");

            Assert.Contains("HttpRequestException", output);
            Assert.Contains("-----Process Completed-----", output);
            Assert.Equal(new object[] { DBNull.Value, DBNull.Value }, Support.Umrns("src_1", "C1"));

            // Here the query API answers but the public one is unreachable, and the output must
            // then lack Process Completed.
            output = Support.RunSync(LendingApiFixture.Url, "http://127.0.0.1:1/");

            Assert.Contains("HttpRequestException", output);
            Assert.DoesNotContain("-----Process Completed-----", output);
            Assert.Equal(new object[] { DBNull.Value, DBNull.Value }, Support.Umrns("src_1", "C1"));
        }
    }
}
