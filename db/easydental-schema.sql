-- Easy Dental's database stand-in (schema easydental of the practice database stand-in), reached through the data source
-- "Easy Dental" (stubs/EasyDentalOdbc): the tables and columns that 045's SQL reads and writes, in their plainest form.
CREATE SCHEMA IF NOT EXISTS easydental;
-- The ePrescribe enrolment: licence (AllowedUser, WarnDays, Enabled) and the site's licence id and upload time.
CREATE TABLE IF NOT EXISTS easydental.erxallscriptbase_dat (erxallscriptsid integer, alloweduser smallint, warndays smallint, enabled integer,
  expirationdate varchar(32), currentusers integer, licenseid varchar(64), lastupload timestamp);
-- The same row under the name and column names that the licence update uses (LicenseDAL.UpdateStr).
CREATE OR REPLACE VIEW easydental.erxallscriptsbasetable AS
  SELECT erxallscriptsid, alloweduser AS allowedusers, currentusers, expirationdate FROM easydental.erxallscriptbase_dat;
CREATE TABLE IF NOT EXISTS easydental.notes_dat (type integer, noteid integer, text text);
CREATE TABLE IF NOT EXISTS easydental.notesconsenttable_dat (type integer, noteid integer, text text);
CREATE TABLE IF NOT EXISTS easydental.erxuserbase_dat (urscid varchar(10), userguid varchar(64), username varchar(64), adminrights integer,
  typeid integer, enabled integer, pswd varchar(64), primaryflag integer, confirmed integer, lastupload timestamp);
CREATE TABLE IF NOT EXISTS easydental.erxpatbase_dat (patid integer, patguid varchar(64), lastupload timestamp);
CREATE TABLE IF NOT EXISTS easydental.pat_dat (patid integer PRIMARY KEY, lastname varchar(32), firstname varchar(32), mi varchar(1),
  birthdate timestamp, ssn varchar(11), addressid integer, gender varchar(1), pager varchar(20), otherphone varchar(20));
CREATE TABLE IF NOT EXISTS easydental.address_dat (addressid integer PRIMARY KEY, street varchar(32), street2 varchar(32), city varchar(32),
  state varchar(2), zip varchar(10), phone varchar(20));
CREATE TABLE IF NOT EXISTS easydental.rscprov_dat (rscid varchar(10) PRIMARY KEY, type smallint, inactive smallint, title varchar(20),
  last varchar(32), first varchar(32), initial varchar(1), suffix varchar(10), email varchar(64), natinsplanid varchar(10), drugid varchar(20),
  stateid varchar(20), deaexpdate timestamp, statelicstate varchar(2), statelicexpdate timestamp, deaschedule2 integer, deaschedule3 integer,
  deaschedule4 integer, deaschedule5 integer);
CREATE TABLE IF NOT EXISTS easydental.rscprac_dat (key varchar(10), practitle varchar(64), street varchar(32), street2 varchar(32),
  city varchar(32), state varchar(2), zip varchar(10), phone varchar(20), fax varchar(20), enabled integer);
