-- Practice database stand-in (PostgreSQL): schema admin with the tables and columns that the parts in the build name.
CREATE SCHEMA IF NOT EXISTS admin AUTHORIZATION admin;

-- c-tree's Last_ident(): the key that the session's last insert generated (VeltaLinCommandGenerator reads it after an insert).
CREATE OR REPLACE FUNCTION admin.last_ident() RETURNS integer AS 'SELECT lastval()::integer' LANGUAGE sql;

-- ---- issue 4: 122_RallatoOptionProvider (OptionsRecord) and 134_AuditProvider (AuditLogRecord) ----
CREATE TABLE IF NOT EXISTS admin.options (optionsection varchar(64) NOT NULL, optionkey varchar(64) NOT NULL, optionvalue varchar(1024), automodifiedtimestamp timestamp DEFAULT LOCALTIMESTAMP, PRIMARY KEY (optionsection, optionkey));
CREATE TABLE IF NOT EXISTS admin.proclog3 (auditdate timestamp, audittime integer, audittype integer, userid bytea, data bytea);

-- ---- issue 5: 064_RallatoReportManagerCore (EnhancedReportRecord) ----
CREATE TABLE IF NOT EXISTS admin.enhancedreport (reportid serial PRIMARY KEY, createdate timestamp, generatedate timestamp, status smallint, statusdate timestamp, description varchar(255), sourceguid varchar(64), reportdatatype integer, reportsettings bytea, automodifiedtimestamp timestamp DEFAULT LOCALTIMESTAMP);

-- ---- issue 3: 094_FeatureFlipper (FeatureFlipperDao): database feature flags, a default and an override (NULL: none) ----
CREATE TABLE IF NOT EXISTS admin.featureflipper (featurename varchar(64) PRIMARY KEY, defaultenabled smallint NOT NULL DEFAULT 0, overrideenabled smallint);
-- "CALL admin.p_sp_isfeatureenabled(?)": one row, the override or else the default; 0 for an unknown feature.
CREATE OR REPLACE PROCEDURE admin.p_sp_isfeatureenabled(featurename varchar, INOUT enabled integer DEFAULT NULL) LANGUAGE sql AS $$
  SELECT COALESCE((SELECT COALESCE(f.overrideenabled, f.defaultenabled) FROM admin.featureflipper f WHERE f.featurename = $1), 0)::integer $$;
-- setEnabled 1 enables, 0 disables, 2 drops the override (back to the default).
CREATE OR REPLACE FUNCTION admin.p_sp_featureflipperdbset(featurename varchar, setenabled smallint) RETURNS void LANGUAGE sql AS $$
  INSERT INTO admin.featureflipper (featurename, overrideenabled) VALUES ($1, NULLIF($2, 2))
  ON CONFLICT (featurename) DO UPDATE SET overrideenabled = EXCLUDED.overrideenabled $$;

-- ---- issue 6: 029_BRIVINOePrescribeDataSpecialty (SpecialtyDAL through the SQL Anywhere stand-in): schema dba, the ePrescribe ----
-- property table the given SQL names and the procedures that the licence, property and site jobs call, as PostgreSQL functions.
CREATE SCHEMA IF NOT EXISTS dba AUTHORIZATION admin;
CREATE TABLE IF NOT EXISTS dba.erx_property (property_name varchar(128) PRIMARY KEY, property_value text);
CREATE TABLE IF NOT EXISTS dba.locations (location_id integer PRIMARY KEY, short_name varchar(32), name varchar(128), city varchar(64), state varchar(2));
CREATE TABLE IF NOT EXISTS dba.erx_site (location_id integer PRIMARY KEY REFERENCES dba.locations, license_id varchar(40), last_upload timestamp, enabled boolean, member_of_site_id varchar(20), site_grouping smallint, time_zone varchar(64));
CREATE OR REPLACE FUNCTION dba.sp_erx_get_property(name text) RETURNS text LANGUAGE sql AS $$
  SELECT property_value FROM dba.erx_property WHERE property_name = $1 $$;
-- Returns the number of rows written (1), which TableDAL.SetPropertyValue checks.
CREATE OR REPLACE FUNCTION dba.sp_erx_set_property(name text, value text) RETURNS integer LANGUAGE sql AS $$
  INSERT INTO dba.erx_property (property_name, property_value) VALUES ($1, $2)
  ON CONFLICT (property_name) DO UPDATE SET property_value = EXCLUDED.property_value RETURNING 1 $$;
-- The licence as "yyyy-mm-dd providers", kept under the property erx_license (none is shipped).
CREATE OR REPLACE FUNCTION dba.sp_erx_get_license() RETURNS text LANGUAGE sql AS $$
  SELECT property_value FROM dba.erx_property WHERE property_name = 'erx_license' $$;
CREATE TABLE IF NOT EXISTS dba.erx_user (user_id integer PRIMARY KEY, erx_user_guid varchar(40), enabled boolean);
CREATE OR REPLACE FUNCTION dba.sp_erx_get_licensed_user_count() RETURNS integer LANGUAGE sql AS $$
  SELECT count(*)::integer FROM dba.erx_user WHERE enabled $$;
CREATE OR REPLACE FUNCTION dba.sp_erx_get_site_list() RETURNS TABLE (location_id text, short_name varchar, name varchar, member_of varchar, city varchar, state varchar, enabled boolean, site_grouping smallint) LANGUAGE sql AS $$
  SELECT l.location_id::text, l.short_name, l.name, m.name, l.city, l.state, COALESCE(s.enabled, false), s.site_grouping
  FROM dba.locations l LEFT JOIN dba.erx_site s ON s.location_id = l.location_id
  LEFT JOIN dba.locations m ON m.location_id::text = s.member_of_site_id ORDER BY l.location_id $$;
CREATE OR REPLACE FUNCTION dba.sp_erx_get_member_count(site_id integer) RETURNS integer LANGUAGE sql AS $$
  SELECT count(*)::integer FROM dba.erx_site WHERE member_of_site_id = $1::text $$;

-- ---- issue 6: 005_BRIVINOePrescribeDataPelnero (PelneroDAL): the ePrescribe tables and the practice columns its given SQL names ----
CREATE TABLE IF NOT EXISTS admin.erxscripts (allscriptsid integer, allowedusers smallint, expirationdate timestamp, islicenseactive boolean, issiteenabled integer, licenseguid varchar(64), lastupload timestamp);
CREATE TABLE IF NOT EXISTS admin.erxallscriptsbasetable (erxallscriptsid integer, expirationdate varchar(32), allowedusers smallint, currentusers integer);
CREATE TABLE IF NOT EXISTS admin.erxuser (urscid varchar(10), userguid varchar(64), username varchar(64), adminrights boolean, typeid integer, enabled boolean, password varchar(64), primaryflag boolean, confirmed boolean, lastupload timestamp);
CREATE TABLE IF NOT EXISTS admin.erxpatient (patid integer, patguid varchar(64), lastupload timestamp);
CREATE TABLE IF NOT EXISTS admin.erxprovinfo (providerid varchar(10), suffix varchar(10), email varchar(64), fullnpi varchar(10), fax varchar(20), deaexpiration timestamp, statelicensestate varchar(2), statelicenseexpiration timestamp, deaschedule2 boolean, deaschedule3 boolean, deaschedule4 boolean, deaschedule5 boolean, automodifiedtimestamp timestamp);
CREATE TABLE IF NOT EXISTS admin.erxmedicine (medid serial, medguid char(36), lastupload timestamp, patid varchar(10), provid1 varchar(10), prescripdate timestamp, enddate timestamp, expiredate timestamp, status integer, medname varchar(50), ndccode varchar(10), medispanparid varchar(6), txmethod integer, icd9code varchar(10), strength varchar(10), strengthuom varchar(10), medform varchar(20), route varchar(20), sigtext varchar(100), refills varchar(100), quantity integer, daysofsupply integer, pharmcomments varchar(512), daw smallint, pharmname varchar(100));
CREATE TABLE IF NOT EXISTS admin.patient (patid integer, lastname varchar(32), firstname varchar(32), mi varchar(1), birthdate timestamp, ssn varchar(11), addrid integer, gender smallint, pager varchar(20), otherphone varchar(20), automodifiedtimestamp timestamp);
CREATE TABLE IF NOT EXISTS admin.address (addrid integer, street1 varchar(32), street2 varchar(32), city varchar(32), state varchar(2), zipcode varchar(10), phone varchar(20), automodifiedtimestamp timestamp);
CREATE TABLE IF NOT EXISTS admin.rsc (rscid varchar(10), rsctype smallint, inactive smallint, title varchar(10), lastname varchar(32), firstname varchar(32), mi varchar(1), drugid varchar(20), stateid varchar(20), id1 varchar(20), practicename varchar(64), street1 varchar(32), street2 varchar(32), city varchar(32), state varchar(2), zipcode varchar(10), phone varchar(20), automodifiedtimestamp timestamp);
-- c-tree's IsNull(value, default) and its BIT columns compared with 0/1, as the given SQL uses them.
CREATE OR REPLACE FUNCTION admin.isnull(anycompatible, anycompatible) RETURNS anycompatible LANGUAGE sql AS 'SELECT COALESCE($1, $2)';
CREATE OR REPLACE FUNCTION admin.isnull(boolean, integer) RETURNS boolean LANGUAGE sql AS 'SELECT COALESCE($1, $2 <> 0)';
CREATE OR REPLACE FUNCTION admin.bit_eq(boolean, integer) RETURNS boolean LANGUAGE sql AS 'SELECT $1 = ($2 <> 0)';
DO $$ BEGIN CREATE OPERATOR admin.= (LEFTARG = boolean, RIGHTARG = integer, FUNCTION = admin.bit_eq); EXCEPTION WHEN duplicate_function THEN NULL; END $$;

-- ---- issue 7: 091_Automator (provider list and patient ids that PelneroHelper reads) ----
CREATE TABLE IF NOT EXISTS admin.v_provider (provider_id varchar(10), last_name varchar(32), first_name varchar(32), mi varchar(1));
CREATE TABLE IF NOT EXISTS admin.v_patient (patient_guid varchar(64), patient_id integer, chart_num varchar(20));

-- ---- issue 9: 035_VALDETIAPelneroUtil (given SQL and the VALDETIA.Common stand-in's patient lookup) ----
ALTER TABLE admin.v_patient ADD COLUMN IF NOT EXISTS provider_id varchar(10), ADD COLUMN IF NOT EXISTS email varchar(64);
ALTER TABLE admin.rsc ADD COLUMN IF NOT EXISTS specialty smallint;
CREATE TABLE IF NOT EXISTS admin.v_appointment (appointment_id integer, appointment_date date, start_hour smallint, start_minute smallint, provider_id varchar(10), patient_guid varchar(64));
CREATE TABLE IF NOT EXISTS admin.appt (apptid integer PRIMARY KEY, codeid1 integer, codeid2 integer, codeid3 integer, codeid4 integer, codeid5 integer, codeid6 integer, codeid7 integer, codeid8 integer, codeid9 integer, codeid10 integer, codeid11 integer, codeid12 integer, codeid13 integer, codeid14 integer, codeid15 integer, codeid16 integer, codeid17 integer, codeid18 integer, codeid19 integer, codeid20 integer);
CREATE TABLE IF NOT EXISTS admin.proccode (proccodeid integer PRIMARY KEY, adacode varchar(10));
CREATE TABLE IF NOT EXISTS admin.fullproclog (procid integer PRIMARY KEY, proccodeid integer, toothrangestart smallint, toothrangeend smallint);
CREATE TABLE IF NOT EXISTS admin.lc_ddxlabcase (ddxlabcaseid integer, ddxlabid integer, appointmentid integer, patientid integer, statusid integer);
CREATE OR REPLACE PROCEDURE admin.sp_addlc_ddxlabcase(caseid integer, labid integer, apptid integer, patid integer, status integer) LANGUAGE sql AS $$
  INSERT INTO admin.lc_ddxlabcase (ddxlabcaseid, ddxlabid, appointmentid, patientid, statusid) VALUES (caseid, labid, apptid, patid, status) $$;
CREATE OR REPLACE PROCEDURE admin.sp_deletelc_ddxlabcase(caseid integer, labid integer) LANGUAGE sql AS $$
  DELETE FROM admin.lc_ddxlabcase WHERE ddxlabcaseid = caseid AND ddxlabid = labid $$;
CREATE OR REPLACE PROCEDURE admin.sp_editlc_ddxlabcase(caseid integer, labid integer, status integer) LANGUAGE sql AS $$
  UPDATE admin.lc_ddxlabcase SET statusid = status WHERE ddxlabcaseid = caseid AND ddxlabid = labid $$;
