-- Tables of the LOS database that the program's SQL names, and the eNach records of the
-- public eNach API stand-in (stubs/LendingApi), for MariaDB.
CREATE DATABASE IF NOT EXISTS lms_los;
CREATE TABLE IF NOT EXISTS lms_los.Tbl_Nach_Registration (
  mandate_id VARCHAR(64),
  loan_no VARCHAR(64),
  umrn_code VARCHAR(64),
  application_id VARCHAR(64)
);
CREATE TABLE IF NOT EXISTS lms_los.pl_loan_master (
  application_id VARCHAR(64),
  customer_id VARCHAR(64),
  loan_date DATE
);
CREATE TABLE IF NOT EXISTS lms_los.KARZA_KYC_DETAILS (
  cust_id VARCHAR(64),
  umrn_code VARCHAR(64)
);

CREATE DATABASE IF NOT EXISTS enach;
CREATE TABLE IF NOT EXISTS enach.source (
  id VARCHAR(64) PRIMARY KEY,
  mandate VARCHAR(64)
);
CREATE TABLE IF NOT EXISTS enach.mandate (
  id VARCHAR(64) PRIMARY KEY,
  status VARCHAR(32),
  umrn VARCHAR(64)
);
