-- OpenDental database stand-in (MariaDB): the tables and columns that stubs/OpenDentBusiness reads and writes, in their plainest form.
CREATE TABLE IF NOT EXISTS userod (UserNum bigint AUTO_INCREMENT PRIMARY KEY, UserName varchar(255) NOT NULL);
-- A new OpenDental database holds its Admin user (the sync runs as Admin).
INSERT INTO userod (UserName) SELECT 'Admin' FROM DUAL WHERE NOT EXISTS (SELECT 1 FROM userod WHERE UserName = 'Admin');
CREATE TABLE IF NOT EXISTS patient (PatNum bigint AUTO_INCREMENT PRIMARY KEY);
CREATE TABLE IF NOT EXISTS provider (ProvNum bigint AUTO_INCREMENT PRIMARY KEY, Abbr varchar(255));
CREATE TABLE IF NOT EXISTS appointment (AptNum bigint AUTO_INCREMENT PRIMARY KEY, PatNum bigint, AptDateTime datetime);
CREATE TABLE IF NOT EXISTS laboratory (LaboratoryNum bigint AUTO_INCREMENT PRIMARY KEY);
CREATE TABLE IF NOT EXISTS labcase (LabCaseNum bigint AUTO_INCREMENT PRIMARY KEY, PatNum bigint, LaboratoryNum bigint, AptNum bigint,
  ProvNum bigint, DateTimeCreated datetime, DateTimeSent datetime, Instructions text);
CREATE TABLE IF NOT EXISTS referral (ReferralNum bigint AUTO_INCREMENT PRIMARY KEY);
CREATE TABLE IF NOT EXISTS refattach (RefAttachNum bigint AUTO_INCREMENT PRIMARY KEY, ReferralNum bigint, PatNum bigint, RefDate date,
  RefType tinyint, RefToStatus tinyint, Note text);
CREATE TABLE IF NOT EXISTS document (DocNum bigint AUTO_INCREMENT PRIMARY KEY, PatNum bigint, FileName varchar(255));
CREATE TABLE IF NOT EXISTS preference (PrefName varchar(255) PRIMARY KEY, ValueString text);
