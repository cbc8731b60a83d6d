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
-- ---- issue 31: 099_FeatureFlipperOverride (FeatureFlipperOverrideItem): every flag with its default and override (the stand-in keeps no version, so byCurrentVersion lists all) ----
CREATE OR REPLACE FUNCTION admin.p_sp_getallfeatures(bycurrentversion integer) RETURNS TABLE (featurename varchar, isdefaultenabled boolean, isoverrideenabled boolean, isoverrideused boolean) LANGUAGE sql AS $$
  SELECT f.featurename, f.defaultenabled = 1, COALESCE(f.overrideenabled = 1, false), f.overrideenabled IS NOT NULL FROM admin.featureflipper f ORDER BY f.featurename $$;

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
-- The licence and site row: LicenseDAL.Save writes the base table, LicenseDAL.Get and SiteDAL read and write it through the view erxscripts.
CREATE TABLE IF NOT EXISTS admin.erxallscriptsbasetable (erxallscriptsid integer, expirationdate varchar(32), allowedusers smallint, currentusers integer, islicenseactive boolean, issiteenabled integer, licenseguid varchar(64), lastupload timestamp);
CREATE OR REPLACE VIEW admin.erxscripts AS SELECT erxallscriptsid AS allscriptsid, allowedusers, expirationdate, islicenseactive, issiteenabled, licenseguid, lastupload FROM admin.erxallscriptsbasetable;
CREATE TABLE IF NOT EXISTS admin.erxuser (urscid varchar(10), userguid varchar(64), username varchar(64), adminrights boolean, typeid integer, enabled boolean, password varchar(64), primaryflag boolean, confirmed boolean, lastupload timestamp);
CREATE TABLE IF NOT EXISTS admin.erxpatient (patid integer, patguid varchar(64), lastupload timestamp);
CREATE TABLE IF NOT EXISTS admin.erxprovinfo (providerid varchar(10), suffix varchar(10), email varchar(64), fullnpi varchar(10), fax varchar(20), deaexpiration timestamp, statelicensestate varchar(2), statelicenseexpiration timestamp, deaschedule2 boolean, deaschedule3 boolean, deaschedule4 boolean, deaschedule5 boolean, automodifiedtimestamp timestamp);
CREATE TABLE IF NOT EXISTS admin.erxmedicine (medid serial, medguid char(36), lastupload timestamp, patid varchar(10), provid1 varchar(10), prescripdate timestamp, enddate timestamp, expiredate timestamp, status integer, medname varchar(50), ndccode varchar(10), medispanparid varchar(6), txmethod integer, icd9code varchar(10), strength varchar(10), strengthuom varchar(10), medform varchar(20), route varchar(20), sigtext varchar(100), refills varchar(100), quantity integer, daysofsupply integer, pharmcomments varchar(512), daw smallint, pharmname varchar(100));
CREATE TABLE IF NOT EXISTS admin.patient (patid integer PRIMARY KEY, lastname varchar(32), firstname varchar(32), mi varchar(1), birthdate timestamp, ssn varchar(11), addrid integer, gender smallint, pager varchar(20), otherphone varchar(20), automodifiedtimestamp timestamp);
CREATE TABLE IF NOT EXISTS admin.address (addrid integer, street1 varchar(32), street2 varchar(32), city varchar(32), state varchar(2), zipcode varchar(10), phone varchar(20), automodifiedtimestamp timestamp);
CREATE TABLE IF NOT EXISTS admin.rsc (rscid varchar(10), rsctype smallint, inactive smallint, title varchar(10), lastname varchar(32), firstname varchar(32), mi varchar(1), drugid varchar(20), stateid varchar(20), id1 varchar(20), practicename varchar(64), street1 varchar(32), street2 varchar(32), city varchar(32), state varchar(2), zipcode varchar(10), phone varchar(20), automodifiedtimestamp timestamp);
-- c-tree's IsNull(value, default) and its BIT columns compared with 0/1, as the given SQL uses them.
CREATE OR REPLACE FUNCTION admin.isnull(anycompatible, anycompatible) RETURNS anycompatible LANGUAGE sql AS 'SELECT COALESCE($1, $2)';
CREATE OR REPLACE FUNCTION admin.isnull(boolean, integer) RETURNS boolean LANGUAGE sql AS 'SELECT COALESCE($1, $2 <> 0)';
CREATE OR REPLACE FUNCTION admin.bit_eq(boolean, integer) RETURNS boolean LANGUAGE sql AS 'SELECT $1 = ($2 <> 0)';
DO $$ BEGIN CREATE OPERATOR admin.= (LEFTARG = boolean, RIGHTARG = integer, FUNCTION = admin.bit_eq); EXCEPTION WHEN duplicate_function THEN NULL; END $$;
-- and written as 0/1 (005 binds bytes): db/setup.sh makes this the assignment cast from smallint to boolean.
CREATE OR REPLACE FUNCTION admin.bit_of(smallint) RETURNS boolean LANGUAGE sql IMMUTABLE AS 'SELECT $1 <> 0';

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

-- ---- issue 15: 153_RallatoThemeEngine (ThemeRecord): named option sets per key, and each workstation's last-used one ----
CREATE TABLE IF NOT EXISTS admin.theme (themeid serial PRIMARY KEY, themekey varchar(64), themename varchar(64), themetype integer, stationid smallint, datastring text, automodifiedtimestamp timestamp DEFAULT LOCALTIMESTAMP);

-- ---- issue 17: 108_RallatoHttpBase (esUserInfoRecord: the data-services credentials), 067_TrackDBAccess (keyword catalog, partner users), 061_PelneroTracing (rsc.passwordsdisabled) ----
CREATE TABLE IF NOT EXISTS admin.esuserinfo (userid serial PRIMARY KEY, usertype smallint, username varchar(64), password varchar(64), api_token varchar(128));
CREATE TABLE IF NOT EXISTS admin.partnerauth (userid varchar(10), authedmachine varchar(64) PRIMARY KEY, generateduser varchar(64), userauthed boolean, revoked boolean);
ALTER TABLE admin.rsc ADD COLUMN IF NOT EXISTS passwordsdisabled smallint;
-- c-tree's UCASE() and its catalog tables, as 067's keyword query reads them: the procedures and functions of schema admin, and its tables (system tables 'S').
CREATE OR REPLACE FUNCTION admin.ucase(text) RETURNS text LANGUAGE sql IMMUTABLE AS 'SELECT upper($1)';
CREATE OR REPLACE VIEW admin.sysprocedures AS SELECT p.proname::varchar AS proc_name, (CASE p.prokind WHEN 'p' THEN 'stored' ELSE 'udf' END)::varchar AS proc_type
  FROM pg_proc p JOIN pg_namespace n ON n.oid = p.pronamespace WHERE n.nspname = 'admin';
CREATE OR REPLACE VIEW admin.systables AS SELECT c.relname::varchar AS tbl, (CASE WHEN c.relname LIKE 'sys%' THEN 'S' ELSE 'T' END)::varchar AS tbltype
  FROM pg_class c JOIN pg_namespace n ON n.oid = c.relnamespace WHERE n.nspname = 'admin' AND c.relkind IN ('r', 'v', 'p');

-- ---- issue 17: 018_RallatoPORep (Rallato.PORep): the tables that its record classes map, each with the classes that map it.
-- Key columns that the classes number themselves (AutoNumber) count up from 100000; the views that the classes read are plain tables,
-- except payment_view, which the payment job writes through the procedure log. ----
-- AccountSubmissionsRecord
CREATE TABLE IF NOT EXISTS admin.accountsubmissions ();
ALTER TABLE admin.accountsubmissions ADD COLUMN IF NOT EXISTS billed numeric(14,4), ADD COLUMN IF NOT EXISTS data varchar, ADD COLUMN IF NOT EXISTS formatid smallint, ADD COLUMN IF NOT EXISTS guarid integer, ADD COLUMN IF NOT EXISTS note varchar, ADD COLUMN IF NOT EXISTS qbaccountid integer, ADD COLUMN IF NOT EXISTS senderid varchar, ADD COLUMN IF NOT EXISTS statementrefnum bigint, ADD COLUMN IF NOT EXISTS submissiondate timestamp, ADD COLUMN IF NOT EXISTS submissionid integer;
-- AccountSubmissionStatusRecord
CREATE TABLE IF NOT EXISTS admin.accountsubmissionstatus ();
ALTER TABLE admin.accountsubmissionstatus ADD COLUMN IF NOT EXISTS automodifiedtimestamp timestamp, ADD COLUMN IF NOT EXISTS id integer, ADD COLUMN IF NOT EXISTS message varchar, ADD COLUMN IF NOT EXISTS statementrefnum bigint, ADD COLUMN IF NOT EXISTS status smallint, ADD COLUMN IF NOT EXISTS statusdate timestamp, ADD COLUMN IF NOT EXISTS statustype smallint, ADD COLUMN IF NOT EXISTS submissionid integer;
CREATE SEQUENCE IF NOT EXISTS admin.accountsubmissionstatus_id_seq START 100000 OWNED BY admin.accountsubmissionstatus.id; ALTER TABLE admin.accountsubmissionstatus ALTER COLUMN id SET DEFAULT nextval('admin.accountsubmissionstatus_id_seq');
-- AddressRecord, FamEditAddressRec, SearchPatientPhoneRecord
CREATE TABLE IF NOT EXISTS admin.address ();
ALTER TABLE admin.address ADD COLUMN IF NOT EXISTS addrid integer, ADD COLUMN IF NOT EXISTS automodifiedtimestamp timestamp, ADD COLUMN IF NOT EXISTS city varchar, ADD COLUMN IF NOT EXISTS country varchar, ADD COLUMN IF NOT EXISTS phone varchar, ADD COLUMN IF NOT EXISTS phoneext varchar, ADD COLUMN IF NOT EXISTS ptrcount integer, ADD COLUMN IF NOT EXISTS state varchar, ADD COLUMN IF NOT EXISTS street1 varchar, ADD COLUMN IF NOT EXISTS street2 varchar, ADD COLUMN IF NOT EXISTS zipcode varchar;
CREATE SEQUENCE IF NOT EXISTS admin.address_addrid_seq START 100000 OWNED BY admin.address.addrid; ALTER TABLE admin.address ALTER COLUMN addrid SET DEFAULT nextval('admin.address_addrid_seq');
-- AdjustmentRecord, SpecialAdjRecord
CREATE TABLE IF NOT EXISTS admin.adjustment_view ();
ALTER TABLE admin.adjustment_view ADD COLUMN IF NOT EXISTS adjustmentclass smallint, ADD COLUMN IF NOT EXISTS adjustmentdate timestamp, ADD COLUMN IF NOT EXISTS adjustmentid integer, ADD COLUMN IF NOT EXISTS adjustmentorder smallint, ADD COLUMN IF NOT EXISTS amt numeric(14,4), ADD COLUMN IF NOT EXISTS claimid integer, ADD COLUMN IF NOT EXISTS createdate timestamp, ADD COLUMN IF NOT EXISTS guarid integer, ADD COLUMN IF NOT EXISTS history boolean, ADD COLUMN IF NOT EXISTS isdorrorix boolean, ADD COLUMN IF NOT EXISTS patid integer, ADD COLUMN IF NOT EXISTS payadjustpatid integer, ADD COLUMN IF NOT EXISTS provid varchar, ADD COLUMN IF NOT EXISTS surfm smallint;
CREATE SEQUENCE IF NOT EXISTS admin.adjustment_view_adjustmentid_seq START 100000 OWNED BY admin.adjustment_view.adjustmentid; ALTER TABLE admin.adjustment_view ALTER COLUMN adjustmentid SET DEFAULT nextval('admin.adjustment_view_adjustmentid_seq');
-- AgingChargeRecord, AgingRecord
CREATE TABLE IF NOT EXISTS admin.aging ();
ALTER TABLE admin.aging ADD COLUMN IF NOT EXISTS aging0to30 numeric(14,4), ADD COLUMN IF NOT EXISTS aging31to60 numeric(14,4), ADD COLUMN IF NOT EXISTS aging61to90 numeric(14,4), ADD COLUMN IF NOT EXISTS aging91plus numeric(14,4), ADD COLUMN IF NOT EXISTS agingdate timestamp, ADD COLUMN IF NOT EXISTS automodifiedtimestamp timestamp, ADD COLUMN IF NOT EXISTS billingpref smallint, ADD COLUMN IF NOT EXISTS billingtype smallint, ADD COLUMN IF NOT EXISTS guarid integer, ADD COLUMN IF NOT EXISTS lastbillingdate timestamp, ADD COLUMN IF NOT EXISTS lastinspayamt numeric(14,4), ADD COLUMN IF NOT EXISTS lastinspaydate timestamp, ADD COLUMN IF NOT EXISTS lastpayamt numeric(14,4), ADD COLUMN IF NOT EXISTS lastpaydate timestamp, ADD COLUMN IF NOT EXISTS phonetextconsent smallint;
-- AppointmentRecord, ApptHoverRecord, ApptRecord, ProcAppointment, SelectPatientApptRecord
CREATE TABLE IF NOT EXISTS admin.appt ();
ALTER TABLE admin.appt ADD COLUMN IF NOT EXISTS addlprov varchar, ADD COLUMN IF NOT EXISTS amt numeric(14,4), ADD COLUMN IF NOT EXISTS apptbrokenclass smallint, ADD COLUMN IF NOT EXISTS apptclass smallint, ADD COLUMN IF NOT EXISTS apptdate timestamp, ADD COLUMN IF NOT EXISTS apptflag smallint, ADD COLUMN IF NOT EXISTS apptid integer, ADD COLUMN IF NOT EXISTS apptlen smallint, ADD COLUMN IF NOT EXISTS apptreason varchar, ADD COLUMN IF NOT EXISTS appttype smallint, ADD COLUMN IF NOT EXISTS automodifiedtimestamp timestamp, ADD COLUMN IF NOT EXISTS autoupdatecc smallint, ADD COLUMN IF NOT EXISTS brokendate timestamp, ADD COLUMN IF NOT EXISTS codeid1 integer, ADD COLUMN IF NOT EXISTS codeid10 integer, ADD COLUMN IF NOT EXISTS codeid11 integer, ADD COLUMN IF NOT EXISTS codeid12 integer, ADD COLUMN IF NOT EXISTS codeid13 integer, ADD COLUMN IF NOT EXISTS codeid14 integer, ADD COLUMN IF NOT EXISTS codeid15 integer, ADD COLUMN IF NOT EXISTS codeid16 integer, ADD COLUMN IF NOT EXISTS codeid17 integer, ADD COLUMN IF NOT EXISTS codeid18 integer, ADD COLUMN IF NOT EXISTS codeid19 integer, ADD COLUMN IF NOT EXISTS codeid2 integer, ADD COLUMN IF NOT EXISTS codeid20 integer, ADD COLUMN IF NOT EXISTS codeid3 integer, ADD COLUMN IF NOT EXISTS codeid4 integer, ADD COLUMN IF NOT EXISTS codeid5 integer, ADD COLUMN IF NOT EXISTS codeid6 integer, ADD COLUMN IF NOT EXISTS codeid7 integer, ADD COLUMN IF NOT EXISTS codeid8 integer, ADD COLUMN IF NOT EXISTS codeid9 integer, ADD COLUMN IF NOT EXISTS codetype1 integer, ADD COLUMN IF NOT EXISTS codetype10 integer, ADD COLUMN IF NOT EXISTS codetype11 integer, ADD COLUMN IF NOT EXISTS codetype12 integer, ADD COLUMN IF NOT EXISTS codetype13 integer, ADD COLUMN IF NOT EXISTS codetype14 integer, ADD COLUMN IF NOT EXISTS codetype15 integer, ADD COLUMN IF NOT EXISTS codetype16 integer, ADD COLUMN IF NOT EXISTS codetype17 integer, ADD COLUMN IF NOT EXISTS codetype18 integer, ADD COLUMN IF NOT EXISTS codetype19 integer, ADD COLUMN IF NOT EXISTS codetype2 integer, ADD COLUMN IF NOT EXISTS codetype20 integer, ADD COLUMN IF NOT EXISTS codetype3 integer, ADD COLUMN IF NOT EXISTS codetype4 integer, ADD COLUMN IF NOT EXISTS codetype5 integer, ADD COLUMN IF NOT EXISTS codetype6 integer, ADD COLUMN IF NOT EXISTS codetype7 integer, ADD COLUMN IF NOT EXISTS codetype8 integer, ADD COLUMN IF NOT EXISTS codetype9 integer, ADD COLUMN IF NOT EXISTS createdate timestamp, ADD COLUMN IF NOT EXISTS createdbyuserid varchar, ADD COLUMN IF NOT EXISTS followup smallint, ADD COLUMN IF NOT EXISTS isnewpatient boolean, ADD COLUMN IF NOT EXISTS labcaseappt boolean, ADD COLUMN IF NOT EXISTS modifieddate timestamp, ADD COLUMN IF NOT EXISTS newpataddrid integer, ADD COLUMN IF NOT EXISTS opid varchar, ADD COLUMN IF NOT EXISTS orgdate timestamp, ADD COLUMN IF NOT EXISTS orgtimehr smallint, ADD COLUMN IF NOT EXISTS orgtimemin smallint, ADD COLUMN IF NOT EXISTS otherid smallint, ADD COLUMN IF NOT EXISTS patid integer, ADD COLUMN IF NOT EXISTS patname varchar, ADD COLUMN IF NOT EXISTS pattern bytea, ADD COLUMN IF NOT EXISTS phone varchar, ADD COLUMN IF NOT EXISTS pinboard smallint, ADD COLUMN IF NOT EXISTS provid varchar, ADD COLUMN IF NOT EXISTS refbytype smallint, ADD COLUMN IF NOT EXISTS refid integer, ADD COLUMN IF NOT EXISTS reserved varchar, ADD COLUMN IF NOT EXISTS rsctype smallint, ADD COLUMN IF NOT EXISTS rsctype2 smallint, ADD COLUMN IF NOT EXISTS rsctype3 smallint, ADD COLUMN IF NOT EXISTS setamt smallint, ADD COLUMN IF NOT EXISTS staffid varchar, ADD COLUMN IF NOT EXISTS status smallint, ADD COLUMN IF NOT EXISTS timeblock smallint, ADD COLUMN IF NOT EXISTS timehr smallint, ADD COLUMN IF NOT EXISTS timemin smallint, ADD COLUMN IF NOT EXISTS workstationid smallint;
CREATE SEQUENCE IF NOT EXISTS admin.appt_apptid_seq START 100000 OWNED BY admin.appt.apptid; ALTER TABLE admin.appt ALTER COLUMN apptid SET DEFAULT nextval('admin.appt_apptid_seq');
-- EventRecord
CREATE TABLE IF NOT EXISTS admin.apptevent ();
ALTER TABLE admin.apptevent ADD COLUMN IF NOT EXISTS appteventrecid integer, ADD COLUMN IF NOT EXISTS automodifiedtimestamp timestamp, ADD COLUMN IF NOT EXISTS descript varchar, ADD COLUMN IF NOT EXISTS endtime integer, ADD COLUMN IF NOT EXISTS eventdate timestamp, ADD COLUMN IF NOT EXISTS eventseriesid integer, ADD COLUMN IF NOT EXISTS opid varchar, ADD COLUMN IF NOT EXISTS starttime integer;
CREATE SEQUENCE IF NOT EXISTS admin.apptevent_appteventrecid_seq START 100000 OWNED BY admin.apptevent.appteventrecid; ALTER TABLE admin.apptevent ALTER COLUMN appteventrecid SET DEFAULT nextval('admin.apptevent_appteventrecid_seq');
-- ApptHistRecord
CREATE TABLE IF NOT EXISTS admin.appthist ();
ALTER TABLE admin.appthist ADD COLUMN IF NOT EXISTS apptdate timestamp, ADD COLUMN IF NOT EXISTS apptid integer, ADD COLUMN IF NOT EXISTS apptlen smallint, ADD COLUMN IF NOT EXISTS apptreason varchar, ADD COLUMN IF NOT EXISTS appttype varchar, ADD COLUMN IF NOT EXISTS automodifiedtimestamp timestamp, ADD COLUMN IF NOT EXISTS createddate timestamp, ADD COLUMN IF NOT EXISTS createduserid varchar, ADD COLUMN IF NOT EXISTS createflag smallint, ADD COLUMN IF NOT EXISTS deletedflag smallint, ADD COLUMN IF NOT EXISTS labcaseappt boolean, ADD COLUMN IF NOT EXISTS lastflag smallint, ADD COLUMN IF NOT EXISTS modifieddate timestamp, ADD COLUMN IF NOT EXISTS modifiedtime integer, ADD COLUMN IF NOT EXISTS note varchar, ADD COLUMN IF NOT EXISTS notechange smallint, ADD COLUMN IF NOT EXISTS opid varchar, ADD COLUMN IF NOT EXISTS parentapptid integer, ADD COLUMN IF NOT EXISTS patid integer, ADD COLUMN IF NOT EXISTS provid varchar, ADD COLUMN IF NOT EXISTS schedflag smallint, ADD COLUMN IF NOT EXISTS staffid varchar, ADD COLUMN IF NOT EXISTS status varchar, ADD COLUMN IF NOT EXISTS timehr smallint, ADD COLUMN IF NOT EXISTS timemin smallint, ADD COLUMN IF NOT EXISTS userid varchar;
CREATE SEQUENCE IF NOT EXISTS admin.appthist_apptid_seq START 100000 OWNED BY admin.appthist.apptid; ALTER TABLE admin.appthist ALTER COLUMN apptid SET DEFAULT nextval('admin.appthist_apptid_seq');
-- BalInitRecord
CREATE TABLE IF NOT EXISTS admin.balance_view ();
ALTER TABLE admin.balance_view ADD COLUMN IF NOT EXISTS balance0 numeric(14,4), ADD COLUMN IF NOT EXISTS balance30 numeric(14,4), ADD COLUMN IF NOT EXISTS balance60 numeric(14,4), ADD COLUMN IF NOT EXISTS balance90 numeric(14,4), ADD COLUMN IF NOT EXISTS balclass smallint, ADD COLUMN IF NOT EXISTS baldate timestamp, ADD COLUMN IF NOT EXISTS createdate timestamp, ADD COLUMN IF NOT EXISTS guarid integer, ADD COLUMN IF NOT EXISTS patid integer, ADD COLUMN IF NOT EXISTS provid varchar, ADD COLUMN IF NOT EXISTS totalamt numeric(14,4);
-- FinAndLateChargeRecord, LatePaymentRecord
CREATE TABLE IF NOT EXISTS admin.charges_view ();
ALTER TABLE admin.charges_view ADD COLUMN IF NOT EXISTS amt numeric(14,4), ADD COLUMN IF NOT EXISTS chargeclass smallint, ADD COLUMN IF NOT EXISTS chargedate timestamp, ADD COLUMN IF NOT EXISTS chargeid integer, ADD COLUMN IF NOT EXISTS createdate timestamp, ADD COLUMN IF NOT EXISTS guarid integer, ADD COLUMN IF NOT EXISTS patid integer, ADD COLUMN IF NOT EXISTS provid varchar;
CREATE SEQUENCE IF NOT EXISTS admin.charges_view_chargeid_seq START 100000 OWNED BY admin.charges_view.chargeid; ALTER TABLE admin.charges_view ALTER COLUMN chargeid SET DEFAULT nextval('admin.charges_view_chargeid_seq');
-- ClaimExRecord, ClaimInsuranceCarrierInfoRecord, ClaimInsuranceCarrierPurgeRecord, ClaimRecord, FullClaimRecord, GuesClaimAndProcedures, GuesClaimRecord
CREATE TABLE IF NOT EXISTS admin.claim ();
ALTER TABLE admin.claim ADD COLUMN IF NOT EXISTS attachrptrecid integer, ADD COLUMN IF NOT EXISTS automodifiedtimestamp timestamp, ADD COLUMN IF NOT EXISTS banknum varchar, ADD COLUMN IF NOT EXISTS bended smallint, ADD COLUMN IF NOT EXISTS checknum varchar, ADD COLUMN IF NOT EXISTS claimfmt smallint, ADD COLUMN IF NOT EXISTS claimguid varchar, ADD COLUMN IF NOT EXISTS claimid integer, ADD COLUMN IF NOT EXISTS claiminfid integer, ADD COLUMN IF NOT EXISTS claimtype smallint, ADD COLUMN IF NOT EXISTS dateofclaim timestamp, ADD COLUMN IF NOT EXISTS datereceived timestamp, ADD COLUMN IF NOT EXISTS datesent timestamp, ADD COLUMN IF NOT EXISTS dentdiagcodes1 varchar, ADD COLUMN IF NOT EXISTS dentdiagcodes2 varchar, ADD COLUMN IF NOT EXISTS dentdiagcodes3 varchar, ADD COLUMN IF NOT EXISTS dentdiagcodes4 varchar, ADD COLUMN IF NOT EXISTS dentdiagcodes5 varchar, ADD COLUMN IF NOT EXISTS dentdiagcodes6 varchar, ADD COLUMN IF NOT EXISTS dentdiagcodes7 varchar, ADD COLUMN IF NOT EXISTS dentdiagcodes8 varchar, ADD COLUMN IF NOT EXISTS diagcodestype smallint, ADD COLUMN IF NOT EXISTS diagprint smallint, ADD COLUMN IF NOT EXISTS empid integer, ADD COLUMN IF NOT EXISTS est numeric(14,4), ADD COLUMN IF NOT EXISTS guarid integer, ADD COLUMN IF NOT EXISTS history smallint, ADD COLUMN IF NOT EXISTS idnum varchar, ADD COLUMN IF NOT EXISTS idnum2 varchar, ADD COLUMN IF NOT EXISTS inscreatedfirst smallint, ADD COLUMN IF NOT EXISTS insflags smallint, ADD COLUMN IF NOT EXISTS insid integer, ADD COLUMN IF NOT EXISTS inspartyid integer, ADD COLUMN IF NOT EXISTS instype smallint, ADD COLUMN IF NOT EXISTS insuredid integer, ADD COLUMN IF NOT EXISTS itemtotal numeric(14,4), ADD COLUMN IF NOT EXISTS meddiagcode1 varchar, ADD COLUMN IF NOT EXISTS meddiagcode2 varchar, ADD COLUMN IF NOT EXISTS meddiagcode3 varchar, ADD COLUMN IF NOT EXISTS meddiagcode4 varchar, ADD COLUMN IF NOT EXISTS medempid integer, ADD COLUMN IF NOT EXISTS medidnum varchar, ADD COLUMN IF NOT EXISTS medinsid integer, ADD COLUMN IF NOT EXISTS medinspartyid integer, ADD COLUMN IF NOT EXISTS medinsuredid integer, ADD COLUMN IF NOT EXISTS medsignonfile smallint, ADD COLUMN IF NOT EXISTS moddate timestamp, ADD COLUMN IF NOT EXISTS onholddate timestamp, ADD COLUMN IF NOT EXISTS otherded numeric(14,4), ADD COLUMN IF NOT EXISTS paidid integer, ADD COLUMN IF NOT EXISTS partialpaidflag boolean, ADD COLUMN IF NOT EXISTS patid integer, ADD COLUMN IF NOT EXISTS payrscid varchar, ADD COLUMN IF NOT EXISTS primclaimid integer, ADD COLUMN IF NOT EXISTS protherinsid integer, ADD COLUMN IF NOT EXISTS provid varchar, ADD COLUMN IF NOT EXISTS prvded numeric(14,4), ADD COLUMN IF NOT EXISTS relationtosubscriber smallint, ADD COLUMN IF NOT EXISTS renderprovid varchar, ADD COLUMN IF NOT EXISTS resentdate timestamp, ADD COLUMN IF NOT EXISTS rptrecordid integer, ADD COLUMN IF NOT EXISTS scotherinsid integer, ADD COLUMN IF NOT EXISTS secempid integer, ADD COLUMN IF NOT EXISTS secidnum varchar, ADD COLUMN IF NOT EXISTS secinsid integer, ADD COLUMN IF NOT EXISTS secinspartyid integer, ADD COLUMN IF NOT EXISTS secinsuredid integer, ADD COLUMN IF NOT EXISTS secsignonfileflg smallint, ADD COLUMN IF NOT EXISTS sentclaimstatus smallint, ADD COLUMN IF NOT EXISTS sigonfile smallint, ADD COLUMN IF NOT EXISTS status smallint, ADD COLUMN IF NOT EXISTS stdded numeric(14,4), ADD COLUMN IF NOT EXISTS totalbilled numeric(14,4), ADD COLUMN IF NOT EXISTS totalchgadjusted numeric(14,4), ADD COLUMN IF NOT EXISTS totalpayadjusted numeric(14,4), ADD COLUMN IF NOT EXISTS totalreceived numeric(14,4), ADD COLUMN IF NOT EXISTS tracerdate timestamp, ADD COLUMN IF NOT EXISTS voideddate timestamp;
CREATE SEQUENCE IF NOT EXISTS admin.claim_claimid_seq START 100000 OWNED BY admin.claim.claimid; ALTER TABLE admin.claim ALTER COLUMN claimid SET DEFAULT nextval('admin.claim_claimid_seq');
-- ClmInfoRecord
CREATE TABLE IF NOT EXISTS admin.claiminfo ();
ALTER TABLE admin.claiminfo ADD COLUMN IF NOT EXISTS accidentdate timestamp, ADD COLUMN IF NOT EXISTS accidentdescript varchar, ADD COLUMN IF NOT EXISTS accidenttype smallint, ADD COLUMN IF NOT EXISTS automodifiedtimestamp timestamp, ADD COLUMN IF NOT EXISTS childhealthdisabilityprvflag smallint, ADD COLUMN IF NOT EXISTS claiminfid integer, ADD COLUMN IF NOT EXISTS cobnoncovered double precision, ADD COLUMN IF NOT EXISTS denticalcntrnum varchar, ADD COLUMN IF NOT EXISTS estamtdue double precision, ADD COLUMN IF NOT EXISTS facilityid varchar, ADD COLUMN IF NOT EXISTS hsndeductibleflag smallint, ADD COLUMN IF NOT EXISTS hsnplanpartial boolean, ADD COLUMN IF NOT EXISTS insrefnum varchar, ADD COLUMN IF NOT EXISTS medhosprelateddate1 timestamp, ADD COLUMN IF NOT EXISTS medhosprelateddate2 timestamp, ADD COLUMN IF NOT EXISTS medunabletowork1 timestamp, ADD COLUMN IF NOT EXISTS medunabletowork2 timestamp, ADD COLUMN IF NOT EXISTS nummodels integer, ADD COLUMN IF NOT EXISTS numoralimags integer, ADD COLUMN IF NOT EXISTS numradiographs integer, ADD COLUMN IF NOT EXISTS occupill smallint, ADD COLUMN IF NOT EXISTS ortho boolean, ADD COLUMN IF NOT EXISTS orthodate timestamp, ADD COLUMN IF NOT EXISTS orthomremain smallint, ADD COLUMN IF NOT EXISTS otherattachment integer, ADD COLUMN IF NOT EXISTS otherplaceofservice varchar, ADD COLUMN IF NOT EXISTS partialcovstartdate timestamp, ADD COLUMN IF NOT EXISTS patamtpaid double precision, ADD COLUMN IF NOT EXISTS placeoftreat smallint, ADD COLUMN IF NOT EXISTS prosthdate timestamp, ADD COLUMN IF NOT EXISTS prosthinit smallint, ADD COLUMN IF NOT EXISTS prosthpriorisest boolean, ADD COLUMN IF NOT EXISTS refdocid integer, ADD COLUMN IF NOT EXISTS refid integer, ADD COLUMN IF NOT EXISTS refidnum varchar, ADD COLUMN IF NOT EXISTS refidnum2 varchar, ADD COLUMN IF NOT EXISTS refidtype smallint, ADD COLUMN IF NOT EXISTS refidtype2 smallint, ADD COLUMN IF NOT EXISTS rempatliability double precision, ADD COLUMN IF NOT EXISTS specialcase smallint, ADD COLUMN IF NOT EXISTS studentstatus smallint;
CREATE SEQUENCE IF NOT EXISTS admin.claiminfo_claiminfid_seq START 100000 OWNED BY admin.claiminfo.claiminfid; ALTER TABLE admin.claiminfo ALTER COLUMN claiminfid SET DEFAULT nextval('admin.claiminfo_claiminfid_seq');
-- GuesClaimProcedures
CREATE TABLE IF NOT EXISTS admin.claimproceduresx_view ();
ALTER TABLE admin.claimproceduresx_view ADD COLUMN IF NOT EXISTS adacode varchar, ADD COLUMN IF NOT EXISTS amt numeric(14,4), ADD COLUMN IF NOT EXISTS amtpreauth numeric(14,4), ADD COLUMN IF NOT EXISTS amtpriminspaid numeric(14,4), ADD COLUMN IF NOT EXISTS amtsecpreauthcents smallint, ADD COLUMN IF NOT EXISTS amtsecpreauthdollar smallint, ADD COLUMN IF NOT EXISTS authstatus smallint, ADD COLUMN IF NOT EXISTS authstatus2 smallint, ADD COLUMN IF NOT EXISTS chartstatus smallint, ADD COLUMN IF NOT EXISTS claimid integer, ADD COLUMN IF NOT EXISTS dateofclaim timestamp, ADD COLUMN IF NOT EXISTS datesent timestamp, ADD COLUMN IF NOT EXISTS donotbillinsflag boolean, ADD COLUMN IF NOT EXISTS guarid integer, ADD COLUMN IF NOT EXISTS insid integer, ADD COLUMN IF NOT EXISTS instype smallint, ADD COLUMN IF NOT EXISTS patid integer, ADD COLUMN IF NOT EXISTS preauthid integer, ADD COLUMN IF NOT EXISTS primestoverride4orphaned numeric(14,4), ADD COLUMN IF NOT EXISTS proccodeid integer, ADD COLUMN IF NOT EXISTS procdate timestamp, ADD COLUMN IF NOT EXISTS procid integer, ADD COLUMN IF NOT EXISTS proclogorder smallint, ADD COLUMN IF NOT EXISTS provid varchar, ADD COLUMN IF NOT EXISTS secestoverride4orphaned numeric(14,4), ADD COLUMN IF NOT EXISTS status smallint, ADD COLUMN IF NOT EXISTS theclaimsclaimid integer, ADD COLUMN IF NOT EXISTS toothrangestart smallint, ADD COLUMN IF NOT EXISTS totalreceived numeric(14,4), ADD COLUMN IF NOT EXISTS txcaseid integer;
-- ClinicalNoteRecord
CREATE TABLE IF NOT EXISTS admin.clinicalnote ();
ALTER TABLE admin.clinicalnote ADD COLUMN IF NOT EXISTS automodifiedtimestamp timestamp, ADD COLUMN IF NOT EXISTS cnotesid integer, ADD COLUMN IF NOT EXISTS createdatetime timestamp, ADD COLUMN IF NOT EXISTS entrydatetime timestamp, ADD COLUMN IF NOT EXISTS lockeddate timestamp, ADD COLUMN IF NOT EXISTS notetext varchar, ADD COLUMN IF NOT EXISTS patid integer, ADD COLUMN IF NOT EXISTS provid varchar, ADD COLUMN IF NOT EXISTS signatureid integer;
CREATE SEQUENCE IF NOT EXISTS admin.clinicalnote_cnotesid_seq START 100000 OWNED BY admin.clinicalnote.cnotesid; ALTER TABLE admin.clinicalnote ALTER COLUMN cnotesid SET DEFAULT nextval('admin.clinicalnote_cnotesid_seq');
-- CNPromptRecord, CNTemplateRecord
CREATE TABLE IF NOT EXISTS admin.clinicalnotesup ();
ALTER TABLE admin.clinicalnotesup ADD COLUMN IF NOT EXISTS automodifiedtimestamp timestamp, ADD COLUMN IF NOT EXISTS categoryid integer, ADD COLUMN IF NOT EXISTS cnotessupid integer, ADD COLUMN IF NOT EXISTS descript varchar, ADD COLUMN IF NOT EXISTS imageindex smallint, ADD COLUMN IF NOT EXISTS position integer, ADD COLUMN IF NOT EXISTS recordtype smallint, ADD COLUMN IF NOT EXISTS xmltext varchar;
CREATE SEQUENCE IF NOT EXISTS admin.clinicalnotesup_cnotessupid_seq START 100000 OWNED BY admin.clinicalnotesup.cnotessupid; ALTER TABLE admin.clinicalnotesup ALTER COLUMN cnotessupid SET DEFAULT nextval('admin.clinicalnotesup_cnotessupid_seq');
-- CNCategoryRecord
CREATE TABLE IF NOT EXISTS admin.cncategory ();
ALTER TABLE admin.cncategory ADD COLUMN IF NOT EXISTS automodifiedtimestamp timestamp, ADD COLUMN IF NOT EXISTS categoryid integer, ADD COLUMN IF NOT EXISTS descript varchar, ADD COLUMN IF NOT EXISTS position integer;
CREATE SEQUENCE IF NOT EXISTS admin.cncategory_categoryid_seq START 100000 OWNED BY admin.cncategory.categoryid; ALTER TABLE admin.cncategory ALTER COLUMN categoryid SET DEFAULT nextval('admin.cncategory_categoryid_seq');
-- ConsentFormRecord
CREATE TABLE IF NOT EXISTS admin.consent ();
ALTER TABLE admin.consent ADD COLUMN IF NOT EXISTS active boolean, ADD COLUMN IF NOT EXISTS automodifiedtimestamp timestamp, ADD COLUMN IF NOT EXISTS consentformid integer, ADD COLUMN IF NOT EXISTS consenttext varchar, ADD COLUMN IF NOT EXISTS consenttype integer, ADD COLUMN IF NOT EXISTS excludeproccode boolean, ADD COLUMN IF NOT EXISTS name varchar, ADD COLUMN IF NOT EXISTS version integer;
CREATE SEQUENCE IF NOT EXISTS admin.consent_consentformid_seq START 100000 OWNED BY admin.consent.consentformid; ALTER TABLE admin.consent ALTER COLUMN consentformid SET DEFAULT nextval('admin.consent_consentformid_seq');
-- ContactRecord
CREATE TABLE IF NOT EXISTS admin.contact ();
ALTER TABLE admin.contact ADD COLUMN IF NOT EXISTS automodifiedtimestamp timestamp, ADD COLUMN IF NOT EXISTS contactdate timestamp, ADD COLUMN IF NOT EXISTS contactid integer, ADD COLUMN IF NOT EXISTS contacttime integer, ADD COLUMN IF NOT EXISTS contacttype smallint, ADD COLUMN IF NOT EXISTS datatype smallint, ADD COLUMN IF NOT EXISTS patid integer, ADD COLUMN IF NOT EXISTS provid varchar, ADD COLUMN IF NOT EXISTS provtype smallint, ADD COLUMN IF NOT EXISTS refid integer, ADD COLUMN IF NOT EXISTS title varchar;
CREATE SEQUENCE IF NOT EXISTS admin.contact_contactid_seq START 100000 OWNED BY admin.contact.contactid; ALTER TABLE admin.contact ALTER COLUMN contactid SET DEFAULT nextval('admin.contact_contactid_seq');
-- CreditCardReceiptRecord
CREATE TABLE IF NOT EXISTS admin.creditcardreceipt ();
ALTER TABLE admin.creditcardreceipt ADD COLUMN IF NOT EXISTS amount numeric(14,4), ADD COLUMN IF NOT EXISTS automodifiedtimestamp timestamp, ADD COLUMN IF NOT EXISTS cardtype smallint, ADD COLUMN IF NOT EXISTS createdbyuserid varchar, ADD COLUMN IF NOT EXISTS createdtimestamp timestamp, ADD COLUMN IF NOT EXISTS creditcardreceiptid integer, ADD COLUMN IF NOT EXISTS dataid varchar, ADD COLUMN IF NOT EXISTS lastfour varchar, ADD COLUMN IF NOT EXISTS modifiedbyuserid varchar, ADD COLUMN IF NOT EXISTS orderid varchar, ADD COLUMN IF NOT EXISTS patientid integer, ADD COLUMN IF NOT EXISTS posprovider integer, ADD COLUMN IF NOT EXISTS receiptjson varchar, ADD COLUMN IF NOT EXISTS signatureid integer, ADD COLUMN IF NOT EXISTS source smallint, ADD COLUMN IF NOT EXISTS status smallint, ADD COLUMN IF NOT EXISTS transactionno varchar, ADD COLUMN IF NOT EXISTS transactiontype smallint;
CREATE SEQUENCE IF NOT EXISTS admin.creditcardreceipt_creditcardreceiptid_seq START 100000 OWNED BY admin.creditcardreceipt.creditcardreceiptid; ALTER TABLE admin.creditcardreceipt ALTER COLUMN creditcardreceiptid SET DEFAULT nextval('admin.creditcardreceipt_creditcardreceiptid_seq');
-- CreditCardReceiptLinkRecord
CREATE TABLE IF NOT EXISTS admin.creditcardreceiptlink ();
ALTER TABLE admin.creditcardreceiptlink ADD COLUMN IF NOT EXISTS automodifiedtimestamp timestamp, ADD COLUMN IF NOT EXISTS procedurelinkid integer, ADD COLUMN IF NOT EXISTS receiptid integer;
-- CreditCardTokenRecord
CREATE TABLE IF NOT EXISTS admin.creditcardtokens ();
ALTER TABLE admin.creditcardtokens ADD COLUMN IF NOT EXISTS automodifiedtimestamp timestamp, ADD COLUMN IF NOT EXISTS cardtype smallint, ADD COLUMN IF NOT EXISTS consentid integer, ADD COLUMN IF NOT EXISTS createdate timestamp, ADD COLUMN IF NOT EXISTS creditcardtokenid integer, ADD COLUMN IF NOT EXISTS expirationdate timestamp, ADD COLUMN IF NOT EXISTS guarid integer, ADD COLUMN IF NOT EXISTS lastfour varchar, ADD COLUMN IF NOT EXISTS token varchar;
CREATE SEQUENCE IF NOT EXISTS admin.creditcardtokens_creditcardtokenid_seq START 100000 OWNED BY admin.creditcardtokens.creditcardtokenid; ALTER TABLE admin.creditcardtokens ALTER COLUMN creditcardtokenid SET DEFAULT nextval('admin.creditcardtokens_creditcardtokenid_seq');
-- Def2Record
CREATE TABLE IF NOT EXISTS admin.def2 ();
ALTER TABLE admin.def2 ADD COLUMN IF NOT EXISTS automodifiedtimestamp timestamp, ADD COLUMN IF NOT EXISTS billingtypefrom smallint, ADD COLUMN IF NOT EXISTS billingtypeto smallint, ADD COLUMN IF NOT EXISTS defid smallint, ADD COLUMN IF NOT EXISTS deftype smallint, ADD COLUMN IF NOT EXISTS dueafterqty smallint, ADD COLUMN IF NOT EXISTS dueafterunit smallint, ADD COLUMN IF NOT EXISTS duebeforeqty smallint, ADD COLUMN IF NOT EXISTS duebeforeunit smallint, ADD COLUMN IF NOT EXISTS duedatefromrange timestamp, ADD COLUMN IF NOT EXISTS duedatetorange timestamp, ADD COLUMN IF NOT EXISTS linkedappt smallint, ADD COLUMN IF NOT EXISTS name varchar, ADD COLUMN IF NOT EXISTS priorfromqty smallint, ADD COLUMN IF NOT EXISTS priorfromunit smallint, ADD COLUMN IF NOT EXISTS priortoqty smallint, ADD COLUMN IF NOT EXISTS priortounit smallint, ADD COLUMN IF NOT EXISTS providfrom varchar, ADD COLUMN IF NOT EXISTS providto varchar, ADD COLUMN IF NOT EXISTS recallid smallint, ADD COLUMN IF NOT EXISTS searchtype smallint, ADD COLUMN IF NOT EXISTS sortorder1 smallint, ADD COLUMN IF NOT EXISTS sortorder2 smallint, ADD COLUMN IF NOT EXISTS sortorder3 smallint, ADD COLUMN IF NOT EXISTS sortorder4 smallint, ADD COLUMN IF NOT EXISTS sortorder5 smallint, ADD COLUMN IF NOT EXISTS status smallint, ADD COLUMN IF NOT EXISTS visitfromqty smallint, ADD COLUMN IF NOT EXISTS visitfromunit smallint, ADD COLUMN IF NOT EXISTS visittoqty smallint, ADD COLUMN IF NOT EXISTS visittounit smallint;
-- DentitionRecord
CREATE TABLE IF NOT EXISTS admin.dentition ();
ALTER TABLE admin.dentition ADD COLUMN IF NOT EXISTS automodifiedtimestamp timestamp, ADD COLUMN IF NOT EXISTS changedate timestamp, ADD COLUMN IF NOT EXISTS patid integer, ADD COLUMN IF NOT EXISTS toothstates bytea;
-- DiagnosticLogRecord
CREATE TABLE IF NOT EXISTS admin.diaglog ();
ALTER TABLE admin.diaglog ADD COLUMN IF NOT EXISTS automodifiedtimestamp timestamp, ADD COLUMN IF NOT EXISTS claimid integer, ADD COLUMN IF NOT EXISTS codes1 varchar, ADD COLUMN IF NOT EXISTS codes2 varchar, ADD COLUMN IF NOT EXISTS codes3 varchar, ADD COLUMN IF NOT EXISTS codes4 varchar, ADD COLUMN IF NOT EXISTS codes5 varchar, ADD COLUMN IF NOT EXISTS codes6 varchar, ADD COLUMN IF NOT EXISTS codes7 varchar, ADD COLUMN IF NOT EXISTS codes8 varchar, ADD COLUMN IF NOT EXISTS patid integer, ADD COLUMN IF NOT EXISTS procid integer;
-- DiagCrossCodeRecord
CREATE TABLE IF NOT EXISTS admin.diagx ();
ALTER TABLE admin.diagx ADD COLUMN IF NOT EXISTS adacode varchar, ADD COLUMN IF NOT EXISTS automodifiedtimestamp timestamp, ADD COLUMN IF NOT EXISTS codeid integer, ADD COLUMN IF NOT EXISTS diagcode varchar, ADD COLUMN IF NOT EXISTS diagxflag boolean;
CREATE SEQUENCE IF NOT EXISTS admin.diagx_codeid_seq START 100000 OWNED BY admin.diagx.codeid; ALTER TABLE admin.diagx ALTER COLUMN codeid SET DEFAULT nextval('admin.diagx_codeid_seq');
-- DocAttachmentRecord, EmployerAttachmentOJRecord, InsuranceAttachmentOJRecord, PatientAttachmentOJRecord, ReferralAttachmentOJRecord
CREATE TABLE IF NOT EXISTS admin.docattach ();
ALTER TABLE admin.docattach ADD COLUMN IF NOT EXISTS attachid integer, ADD COLUMN IF NOT EXISTS attachtoentityid integer, ADD COLUMN IF NOT EXISTS attachtotype integer, ADD COLUMN IF NOT EXISTS automodifiedtimestamp timestamp, ADD COLUMN IF NOT EXISTS docid integer, ADD COLUMN IF NOT EXISTS modifieddate timestamp, ADD COLUMN IF NOT EXISTS signatureid integer;
CREATE SEQUENCE IF NOT EXISTS admin.docattach_attachid_seq START 100000 OWNED BY admin.docattach.attachid; ALTER TABLE admin.docattach ALTER COLUMN attachid SET DEFAULT nextval('admin.docattach_attachid_seq');
-- DocCategoryRecord
CREATE TABLE IF NOT EXISTS admin.doccat ();
ALTER TABLE admin.doccat ADD COLUMN IF NOT EXISTS automodifiedtimestamp timestamp, ADD COLUMN IF NOT EXISTS claimrequirementenum integer, ADD COLUMN IF NOT EXISTS dcdoctypeid integer, ADD COLUMN IF NOT EXISTS isreserved boolean, ADD COLUMN IF NOT EXISTS name varchar, ADD COLUMN IF NOT EXISTS x12defid smallint;
CREATE SEQUENCE IF NOT EXISTS admin.doccat_dcdoctypeid_seq START 100000 OWNED BY admin.doccat.dcdoctypeid; ALTER TABLE admin.doccat ALTER COLUMN dcdoctypeid SET DEFAULT nextval('admin.doccat_dcdoctypeid_seq');
-- DCDocumentRecord
CREATE TABLE IF NOT EXISTS admin.document ();
ALTER TABLE admin.document ADD COLUMN IF NOT EXISTS annotationid integer, ADD COLUMN IF NOT EXISTS automodifiedtimestamp timestamp, ADD COLUMN IF NOT EXISTS createdate timestamp, ADD COLUMN IF NOT EXISTS descript varchar, ADD COLUMN IF NOT EXISTS docfmt integer, ADD COLUMN IF NOT EXISTS docid integer, ADD COLUMN IF NOT EXISTS doctypeid integer, ADD COLUMN IF NOT EXISTS lockeddate timestamp, ADD COLUMN IF NOT EXISTS pages integer, ADD COLUMN IF NOT EXISTS x12defid smallint;
CREATE SEQUENCE IF NOT EXISTS admin.document_docid_seq START 100000 OWNED BY admin.document.docid; ALTER TABLE admin.document ALTER COLUMN docid SET DEFAULT nextval('admin.document_docid_seq');
-- ElectronicAttachmentRecord
CREATE TABLE IF NOT EXISTS admin.eattach ();
ALTER TABLE admin.eattach ADD COLUMN IF NOT EXISTS acquireddate timestamp, ADD COLUMN IF NOT EXISTS attachmentkey varchar, ADD COLUMN IF NOT EXISTS attachmentnote varchar, ADD COLUMN IF NOT EXISTS attachmentsource varchar, ADD COLUMN IF NOT EXISTS automodifiedtimestamp timestamp, ADD COLUMN IF NOT EXISTS controlnumber varchar, ADD COLUMN IF NOT EXISTS createdate timestamp, ADD COLUMN IF NOT EXISTS description varchar, ADD COLUMN IF NOT EXISTS eattachid integer, ADD COLUMN IF NOT EXISTS nonelectronictype integer, ADD COLUMN IF NOT EXISTS orientation smallint, ADD COLUMN IF NOT EXISTS targetid integer, ADD COLUMN IF NOT EXISTS targettype integer, ADD COLUMN IF NOT EXISTS x12id smallint;
CREATE SEQUENCE IF NOT EXISTS admin.eattach_eattachid_seq START 100000 OWNED BY admin.eattach.eattachid; ALTER TABLE admin.eattach ALTER COLUMN eattachid SET DEFAULT nextval('admin.eattach_eattachid_seq');
-- eDexCategoryRecord
CREATE TABLE IF NOT EXISTS admin.edex_categories ();
ALTER TABLE admin.edex_categories ADD COLUMN IF NOT EXISTS contactcategoryid integer, ADD COLUMN IF NOT EXISTS description varchar, ADD COLUMN IF NOT EXISTS imageindex integer, ADD COLUMN IF NOT EXISTS includeinsearches boolean, ADD COLUMN IF NOT EXISTS reservetype integer, ADD COLUMN IF NOT EXISTS rgbvalue integer;
CREATE SEQUENCE IF NOT EXISTS admin.edex_categories_contactcategoryid_seq START 100000 OWNED BY admin.edex_categories.contactcategoryid; ALTER TABLE admin.edex_categories ALTER COLUMN contactcategoryid SET DEFAULT nextval('admin.edex_categories_contactcategoryid_seq');
-- eDexNoteRecord
CREATE TABLE IF NOT EXISTS admin.edex_notes ();
ALTER TABLE admin.edex_notes ADD COLUMN IF NOT EXISTS additionalnoteid integer, ADD COLUMN IF NOT EXISTS attachedtoid integer, ADD COLUMN IF NOT EXISTS attachtotype integer, ADD COLUMN IF NOT EXISTS automodifiedtimestamp timestamp, ADD COLUMN IF NOT EXISTS notetext varchar;
CREATE SEQUENCE IF NOT EXISTS admin.edex_notes_additionalnoteid_seq START 100000 OWNED BY admin.edex_notes.additionalnoteid; ALTER TABLE admin.edex_notes ALTER COLUMN additionalnoteid SET DEFAULT nextval('admin.edex_notes_additionalnoteid_seq');
-- eDexNoteTemplateRecord
CREATE TABLE IF NOT EXISTS admin.edex_notetemplates ();
ALTER TABLE admin.edex_notetemplates ADD COLUMN IF NOT EXISTS automodifiedtimestamp timestamp, ADD COLUMN IF NOT EXISTS notetext varchar, ADD COLUMN IF NOT EXISTS templateid integer, ADD COLUMN IF NOT EXISTS templatename varchar;
CREATE SEQUENCE IF NOT EXISTS admin.edex_notetemplates_templateid_seq START 100000 OWNED BY admin.edex_notetemplates.templateid; ALTER TABLE admin.edex_notetemplates ALTER COLUMN templateid SET DEFAULT nextval('admin.edex_notetemplates_templateid_seq');
-- EligibilityStatusRecord
CREATE TABLE IF NOT EXISTS admin.eligibility ();
ALTER TABLE admin.eligibility ADD COLUMN IF NOT EXISTS automodifiedtimestamp timestamp, ADD COLUMN IF NOT EXISTS begdate timestamp, ADD COLUMN IF NOT EXISTS descript varchar, ADD COLUMN IF NOT EXISTS eligorder integer, ADD COLUMN IF NOT EXISTS eligstatusid integer, ADD COLUMN IF NOT EXISTS expirationdate timestamp, ADD COLUMN IF NOT EXISTS patid integer, ADD COLUMN IF NOT EXISTS status smallint;
CREATE SEQUENCE IF NOT EXISTS admin.eligibility_eligstatusid_seq START 100000 OWNED BY admin.eligibility.eligstatusid; ALTER TABLE admin.eligibility ALTER COLUMN eligstatusid SET DEFAULT nextval('admin.eligibility_eligstatusid_seq');
-- EmployerRecord
CREATE TABLE IF NOT EXISTS admin.employer ();
ALTER TABLE admin.employer ADD COLUMN IF NOT EXISTS automodifiedtimestamp timestamp, ADD COLUMN IF NOT EXISTS city varchar, ADD COLUMN IF NOT EXISTS country varchar, ADD COLUMN IF NOT EXISTS empid integer, ADD COLUMN IF NOT EXISTS emptype smallint, ADD COLUMN IF NOT EXISTS name varchar, ADD COLUMN IF NOT EXISTS phone varchar, ADD COLUMN IF NOT EXISTS phoneext varchar, ADD COLUMN IF NOT EXISTS state varchar, ADD COLUMN IF NOT EXISTS street1 varchar, ADD COLUMN IF NOT EXISTS street2 varchar, ADD COLUMN IF NOT EXISTS zipcode varchar;
CREATE SEQUENCE IF NOT EXISTS admin.employer_empid_seq START 100000 OWNED BY admin.employer.empid; ALTER TABLE admin.employer ALTER COLUMN empid SET DEFAULT nextval('admin.employer_empid_seq');
-- EntityRecord
CREATE TABLE IF NOT EXISTS admin.entity ();
ALTER TABLE admin.entity ADD COLUMN IF NOT EXISTS addressid integer, ADD COLUMN IF NOT EXISTS automodifiedtimestamp timestamp, ADD COLUMN IF NOT EXISTS email varchar, ADD COLUMN IF NOT EXISTS entityguid varchar, ADD COLUMN IF NOT EXISTS entityid integer, ADD COLUMN IF NOT EXISTS entitytype smallint, ADD COLUMN IF NOT EXISTS faxnumber varchar, ADD COLUMN IF NOT EXISTS firstname varchar, ADD COLUMN IF NOT EXISTS location varchar, ADD COLUMN IF NOT EXISTS middlename varchar, ADD COLUMN IF NOT EXISTS mobilephone varchar, ADD COLUMN IF NOT EXISTS name varchar, ADD COLUMN IF NOT EXISTS preferredname varchar, ADD COLUMN IF NOT EXISTS specialty varchar, ADD COLUMN IF NOT EXISTS workphone varchar;
CREATE SEQUENCE IF NOT EXISTS admin.entity_entityid_seq START 100000 OWNED BY admin.entity.entityid; ALTER TABLE admin.entity ALTER COLUMN entityid SET DEFAULT nextval('admin.entity_entityid_seq');
-- EntityLinkRecord
CREATE TABLE IF NOT EXISTS admin.entitylink ();
ALTER TABLE admin.entitylink ADD COLUMN IF NOT EXISTS automodifiedtimestamp timestamp, ADD COLUMN IF NOT EXISTS entityid integer, ADD COLUMN IF NOT EXISTS entitylinkid integer, ADD COLUMN IF NOT EXISTS guarid integer, ADD COLUMN IF NOT EXISTS linktype smallint, ADD COLUMN IF NOT EXISTS patientid integer, ADD COLUMN IF NOT EXISTS relationship varchar;
CREATE SEQUENCE IF NOT EXISTS admin.entitylink_entitylinkid_seq START 100000 OWNED BY admin.entitylink.entitylinkid; ALTER TABLE admin.entitylink ALTER COLUMN entitylinkid SET DEFAULT nextval('admin.entitylink_entitylinkid_seq');
-- EOBClaimRecord
CREATE TABLE IF NOT EXISTS admin.eobclaim ();
ALTER TABLE admin.eobclaim ADD COLUMN IF NOT EXISTS adjustmenttotal numeric(14,4), ADD COLUMN IF NOT EXISTS automodifiedtimestamp timestamp, ADD COLUMN IF NOT EXISTS claimadjflag smallint, ADD COLUMN IF NOT EXISTS claimcontrolnumber varchar, ADD COLUMN IF NOT EXISTS claimdateofserv timestamp, ADD COLUMN IF NOT EXISTS claimguid varchar, ADD COLUMN IF NOT EXISTS claimpayamt numeric(14,4), ADD COLUMN IF NOT EXISTS claimtype smallint, ADD COLUMN IF NOT EXISTS dcattachid integer, ADD COLUMN IF NOT EXISTS dtxclaimid integer, ADD COLUMN IF NOT EXISTS eobclaimamt numeric(14,4), ADD COLUMN IF NOT EXISTS eobclaimid integer, ADD COLUMN IF NOT EXISTS eobid integer, ADD COLUMN IF NOT EXISTS estatus smallint, ADD COLUMN IF NOT EXISTS patfirstname varchar, ADD COLUMN IF NOT EXISTS patlastname varchar, ADD COLUMN IF NOT EXISTS patminame varchar, ADD COLUMN IF NOT EXISTS paymenttotal numeric(14,4), ADD COLUMN IF NOT EXISTS splitflag smallint, ADD COLUMN IF NOT EXISTS statuscode smallint, ADD COLUMN IF NOT EXISTS subscfirstname varchar, ADD COLUMN IF NOT EXISTS subsclastname varchar, ADD COLUMN IF NOT EXISTS subscminame varchar, ADD COLUMN IF NOT EXISTS subscriberid varchar;
CREATE SEQUENCE IF NOT EXISTS admin.eobclaim_eobclaimid_seq START 100000 OWNED BY admin.eobclaim.eobclaimid; ALTER TABLE admin.eobclaim ALTER COLUMN eobclaimid SET DEFAULT nextval('admin.eobclaim_eobclaimid_seq');
-- EOBClaimAdjRecord
CREATE TABLE IF NOT EXISTS admin.eobclaimadj ();
ALTER TABLE admin.eobclaimadj ADD COLUMN IF NOT EXISTS automodifiedtimestamp timestamp, ADD COLUMN IF NOT EXISTS claimadjamt numeric(14,4), ADD COLUMN IF NOT EXISTS claimadjgroup smallint, ADD COLUMN IF NOT EXISTS claimadjreason varchar, ADD COLUMN IF NOT EXISTS claimproctype smallint, ADD COLUMN IF NOT EXISTS eobadjid integer, ADD COLUMN IF NOT EXISTS eobclaimid integer, ADD COLUMN IF NOT EXISTS eobprocid integer;
CREATE SEQUENCE IF NOT EXISTS admin.eobclaimadj_eobadjid_seq START 100000 OWNED BY admin.eobclaimadj.eobadjid; ALTER TABLE admin.eobclaimadj ALTER COLUMN eobadjid SET DEFAULT nextval('admin.eobclaimadj_eobadjid_seq');
-- EOBClaimBatchRecord
CREATE TABLE IF NOT EXISTS admin.eobclaimbatch ();
ALTER TABLE admin.eobclaimbatch ADD COLUMN IF NOT EXISTS amt numeric(14,4), ADD COLUMN IF NOT EXISTS automodifiedtimestamp timestamp, ADD COLUMN IF NOT EXISTS banknum varchar, ADD COLUMN IF NOT EXISTS checknumber varchar, ADD COLUMN IF NOT EXISTS completedate timestamp, ADD COLUMN IF NOT EXISTS dcattachid integer, ADD COLUMN IF NOT EXISTS eobid integer, ADD COLUMN IF NOT EXISTS fullamount numeric(14,4), ADD COLUMN IF NOT EXISTS hasdcattach boolean, ADD COLUMN IF NOT EXISTS method smallint, ADD COLUMN IF NOT EXISTS payorid varchar, ADD COLUMN IF NOT EXISTS payorname varchar, ADD COLUMN IF NOT EXISTS proddate timestamp, ADD COLUMN IF NOT EXISTS receivedate timestamp, ADD COLUMN IF NOT EXISTS refnum varchar, ADD COLUMN IF NOT EXISTS status smallint, ADD COLUMN IF NOT EXISTS transcode smallint;
CREATE SEQUENCE IF NOT EXISTS admin.eobclaimbatch_eobid_seq START 100000 OWNED BY admin.eobclaimbatch.eobid; ALTER TABLE admin.eobclaimbatch ALTER COLUMN eobid SET DEFAULT nextval('admin.eobclaimbatch_eobid_seq');
-- EOBClaimProcRecord
CREATE TABLE IF NOT EXISTS admin.eobclaimproc ();
ALTER TABLE admin.eobclaimproc ADD COLUMN IF NOT EXISTS allowedamount numeric(14,4), ADD COLUMN IF NOT EXISTS arocadjfflag smallint, ADD COLUMN IF NOT EXISTS automodifiedtimestamp timestamp, ADD COLUMN IF NOT EXISTS eobclaimid integer, ADD COLUMN IF NOT EXISTS eobclaimprocorder smallint, ADD COLUMN IF NOT EXISTS eobproccode varchar, ADD COLUMN IF NOT EXISTS eobproccode2 varchar, ADD COLUMN IF NOT EXISTS eobprocdate timestamp, ADD COLUMN IF NOT EXISTS eobprocid integer, ADD COLUMN IF NOT EXISTS proccharge numeric(14,4), ADD COLUMN IF NOT EXISTS procpmtamt numeric(14,4), ADD COLUMN IF NOT EXISTS rallatoprocid integer;
CREATE SEQUENCE IF NOT EXISTS admin.eobclaimproc_eobprocid_seq START 100000 OWNED BY admin.eobclaimproc.eobprocid; ALTER TABLE admin.eobclaimproc ALTER COLUMN eobprocid SET DEFAULT nextval('admin.eobclaimproc_eobprocid_seq');
-- eRxMedicineRecord
CREATE TABLE IF NOT EXISTS admin.erxmedicine ();
ALTER TABLE admin.erxmedicine ADD COLUMN IF NOT EXISTS automodifiedtimestamp timestamp, ADD COLUMN IF NOT EXISTS daw boolean, ADD COLUMN IF NOT EXISTS daysofsupply integer, ADD COLUMN IF NOT EXISTS enddate timestamp, ADD COLUMN IF NOT EXISTS expiredate timestamp, ADD COLUMN IF NOT EXISTS icd9code varchar, ADD COLUMN IF NOT EXISTS lastupload timestamp, ADD COLUMN IF NOT EXISTS medform varchar, ADD COLUMN IF NOT EXISTS medguid varchar, ADD COLUMN IF NOT EXISTS medid integer, ADD COLUMN IF NOT EXISTS medispanparid varchar, ADD COLUMN IF NOT EXISTS medname varchar, ADD COLUMN IF NOT EXISTS ndccode varchar, ADD COLUMN IF NOT EXISTS patid integer, ADD COLUMN IF NOT EXISTS pharmcomments varchar, ADD COLUMN IF NOT EXISTS pharmname varchar, ADD COLUMN IF NOT EXISTS prescripdate timestamp, ADD COLUMN IF NOT EXISTS provid1 varchar, ADD COLUMN IF NOT EXISTS provid2 varchar, ADD COLUMN IF NOT EXISTS quantity integer, ADD COLUMN IF NOT EXISTS refills varchar, ADD COLUMN IF NOT EXISTS route varchar, ADD COLUMN IF NOT EXISTS sigtext varchar, ADD COLUMN IF NOT EXISTS source integer, ADD COLUMN IF NOT EXISTS status integer, ADD COLUMN IF NOT EXISTS strength varchar, ADD COLUMN IF NOT EXISTS strengthuom varchar, ADD COLUMN IF NOT EXISTS txmethod integer;
CREATE SEQUENCE IF NOT EXISTS admin.erxmedicine_medid_seq START 100000 OWNED BY admin.erxmedicine.medid; ALTER TABLE admin.erxmedicine ALTER COLUMN medid SET DEFAULT nextval('admin.erxmedicine_medid_seq');
-- ERXProvInfoRecord
CREATE TABLE IF NOT EXISTS admin.erxprovinfo ();
ALTER TABLE admin.erxprovinfo ADD COLUMN IF NOT EXISTS allscriptsid integer, ADD COLUMN IF NOT EXISTS automodifiedtimestamp timestamp, ADD COLUMN IF NOT EXISTS deaexpiration timestamp, ADD COLUMN IF NOT EXISTS deaschedule2 boolean, ADD COLUMN IF NOT EXISTS deaschedule3 boolean, ADD COLUMN IF NOT EXISTS deaschedule4 boolean, ADD COLUMN IF NOT EXISTS deaschedule5 boolean, ADD COLUMN IF NOT EXISTS email varchar, ADD COLUMN IF NOT EXISTS fax varchar, ADD COLUMN IF NOT EXISTS fulldea varchar, ADD COLUMN IF NOT EXISTS fullnpi varchar, ADD COLUMN IF NOT EXISTS providerid varchar, ADD COLUMN IF NOT EXISTS specialitycd varchar, ADD COLUMN IF NOT EXISTS statelicenseexpiration timestamp, ADD COLUMN IF NOT EXISTS statelicensestate varchar, ADD COLUMN IF NOT EXISTS suffix varchar;
-- esUserInfoRecord
CREATE TABLE IF NOT EXISTS admin.esuserinfo ();
ALTER TABLE admin.esuserinfo ADD COLUMN IF NOT EXISTS api_token varchar, ADD COLUMN IF NOT EXISTS automodifiedtimestamp timestamp, ADD COLUMN IF NOT EXISTS password varchar, ADD COLUMN IF NOT EXISTS userid integer, ADD COLUMN IF NOT EXISTS username varchar, ADD COLUMN IF NOT EXISTS usertype smallint;
CREATE SEQUENCE IF NOT EXISTS admin.esuserinfo_userid_seq START 100000 OWNED BY admin.esuserinfo.userid; ALTER TABLE admin.esuserinfo ALTER COLUMN userid SET DEFAULT nextval('admin.esuserinfo_userid_seq');
-- FeeschedRecord
CREATE TABLE IF NOT EXISTS admin.feeschedule ();
ALTER TABLE admin.feeschedule ADD COLUMN IF NOT EXISTS amt numeric(14,4), ADD COLUMN IF NOT EXISTS amt2 numeric(14,4), ADD COLUMN IF NOT EXISTS automodifiedtimestamp timestamp, ADD COLUMN IF NOT EXISTS feeschedcategoryid smallint, ADD COLUMN IF NOT EXISTS proccodeid integer, ADD COLUMN IF NOT EXISTS useofficefee boolean;
-- FeeScheduleNamesRecord
CREATE TABLE IF NOT EXISTS admin.feeschedulenames ();
ALTER TABLE admin.feeschedulenames ADD COLUMN IF NOT EXISTS automodifiedtimestamp timestamp, ADD COLUMN IF NOT EXISTS feename varchar, ADD COLUMN IF NOT EXISTS feeschedcategoryid smallint;
-- DefAdjustmentRecord, DefApptCodeRecord, DefBillingStatmentNoteRecord, DefClaimFormatRecord, DefDefaultCoverageTables, DefMedicalSpecialities, DefPatEdCatRecord, DefQuestCatRecord, DefRsStatusRecord, DefRxPrescriptionIDRecord, DiagonsisCategoryRecord, FullDefRecord, PaymentTypeRecord, ProcCodeCatRecord, ProviderSpecialtyRecord, ReferralSpecialtyRecord, TxFinanceDescriptionRecord, TxTemplateNameRecord
CREATE TABLE IF NOT EXISTS admin.fulldef ();
ALTER TABLE admin.fulldef ADD COLUMN IF NOT EXISTS automodifiedtimestamp timestamp, ADD COLUMN IF NOT EXISTS defid smallint, ADD COLUMN IF NOT EXISTS deftype smallint, ADD COLUMN IF NOT EXISTS descript varchar;
-- AdjustmentNoteRecord, AdjustmentsNoteRecord, AppointmentNoteRecord, ApptRecNote, BillingStatementNoteRec, ChargeNoteRecord, ClaimStatusNoteRecord, ConsentAddInfoNoteRecord, ExceptionNoteRecord, FullNotesRecord, GuarantorNoteRecord, InsCarrierNoteRecord, MedAlertNoteRecord, MedicalPlaceOfServiceAddressRecord, NotesAutoChartNumberRecord, NotesContactRecord, NotesDocumentRecord, NotesPerioRecord, NotesTxCaseRecord, NotesTxTemplateRecord, PatientAlertNoteRecord, PatientNoteRecord, PaymentAgreementNotesRecord, PaymentCareCreditNoteRecord, PaymentNoteRecord, ProgressNoteRecord, SigConNoteRecord, TimeClockAttachNoteRecord, TxCasePresenterItemsRecord
CREATE TABLE IF NOT EXISTS admin.fullnotes ();
ALTER TABLE admin.fullnotes ADD COLUMN IF NOT EXISTS automodifiedtimestamp timestamp, ADD COLUMN IF NOT EXISTS notedate timestamp, ADD COLUMN IF NOT EXISTS noteid integer, ADD COLUMN IF NOT EXISTS notetext varchar, ADD COLUMN IF NOT EXISTS notetype smallint;
-- AdjustmentRecFamilyEdit, AdjustmentsRecord, ChargesRecord, CompletedProcedureRec, CompletedProcedureRecord, DPATProcedureRecord, GuesProcedureRecord, PaymentProcRec, ProcedureRecord, ProcLogRecord
CREATE TABLE IF NOT EXISTS admin.fullproclog ();
ALTER TABLE admin.fullproclog ADD COLUMN IF NOT EXISTS amt numeric(14,4), ADD COLUMN IF NOT EXISTS amtpreauth numeric(14,4), ADD COLUMN IF NOT EXISTS amtpriminspaid numeric(14,4), ADD COLUMN IF NOT EXISTS amtsecinspaid numeric(14,4), ADD COLUMN IF NOT EXISTS amtsecpreauthcents smallint, ADD COLUMN IF NOT EXISTS amtsecpreauthdollar smallint, ADD COLUMN IF NOT EXISTS appliedtopa boolean, ADD COLUMN IF NOT EXISTS authstatus smallint, ADD COLUMN IF NOT EXISTS authstatus2 smallint, ADD COLUMN IF NOT EXISTS automodifiedtimestamp timestamp, ADD COLUMN IF NOT EXISTS cdalabcode smallint, ADD COLUMN IF NOT EXISTS cdalabcode2 smallint, ADD COLUMN IF NOT EXISTS cdareason smallint, ADD COLUMN IF NOT EXISTS chartstatus smallint, ADD COLUMN IF NOT EXISTS checknum varchar, ADD COLUMN IF NOT EXISTS claimid integer, ADD COLUMN IF NOT EXISTS completiondate timestamp, ADD COLUMN IF NOT EXISTS createdate timestamp, ADD COLUMN IF NOT EXISTS diag boolean, ADD COLUMN IF NOT EXISTS donotbillinsflag boolean, ADD COLUMN IF NOT EXISTS donotsetlastvisit boolean, ADD COLUMN IF NOT EXISTS guarid integer, ADD COLUMN IF NOT EXISTS history boolean, ADD COLUMN IF NOT EXISTS invalidasofflagstpdate timestamp, ADD COLUMN IF NOT EXISTS isdorrorix boolean, ADD COLUMN IF NOT EXISTS labexpense numeric(14,4), ADD COLUMN IF NOT EXISTS labfee2 numeric(14,4), ADD COLUMN IF NOT EXISTS materialcost numeric(14,4), ADD COLUMN IF NOT EXISTS medproctype boolean, ADD COLUMN IF NOT EXISTS paintflag boolean, ADD COLUMN IF NOT EXISTS patid integer, ADD COLUMN IF NOT EXISTS preauthid integer, ADD COLUMN IF NOT EXISTS primestoverride4orphaned numeric(14,4), ADD COLUMN IF NOT EXISTS proccodeid integer, ADD COLUMN IF NOT EXISTS procdate timestamp, ADD COLUMN IF NOT EXISTS procid integer, ADD COLUMN IF NOT EXISTS proclogclass smallint, ADD COLUMN IF NOT EXISTS proclogorder integer, ADD COLUMN IF NOT EXISTS provid varchar, ADD COLUMN IF NOT EXISTS refid integer, ADD COLUMN IF NOT EXISTS reftype smallint, ADD COLUMN IF NOT EXISTS secestoverride4orphaned numeric(14,4), ADD COLUMN IF NOT EXISTS srflag smallint, ADD COLUMN IF NOT EXISTS srflagex integer, ADD COLUMN IF NOT EXISTS startcompdatereq smallint, ADD COLUMN IF NOT EXISTS startdate timestamp, ADD COLUMN IF NOT EXISTS status smallint, ADD COLUMN IF NOT EXISTS surf5 boolean, ADD COLUMN IF NOT EXISTS surfacestring bytea, ADD COLUMN IF NOT EXISTS surfd boolean, ADD COLUMN IF NOT EXISTS surff boolean, ADD COLUMN IF NOT EXISTS surfl boolean, ADD COLUMN IF NOT EXISTS surfm smallint, ADD COLUMN IF NOT EXISTS surfo boolean, ADD COLUMN IF NOT EXISTS toothrangeend integer, ADD COLUMN IF NOT EXISTS toothrangestart integer, ADD COLUMN IF NOT EXISTS txcaseid integer, ADD COLUMN IF NOT EXISTS txcaseindex smallint;
CREATE SEQUENCE IF NOT EXISTS admin.fullproclog_procid_seq START 100000 OWNED BY admin.fullproclog.procid; ALTER TABLE admin.fullproclog ALTER COLUMN procid SET DEFAULT nextval('admin.fullproclog_procid_seq');
-- Gues_da2Record
CREATE TABLE IF NOT EXISTS admin.guestimate ();
ALTER TABLE admin.guestimate ADD COLUMN IF NOT EXISTS adacode varchar, ADD COLUMN IF NOT EXISTS amt numeric(14,4), ADD COLUMN IF NOT EXISTS automodifiedtimestamp timestamp, ADD COLUMN IF NOT EXISTS insid integer, ADD COLUMN IF NOT EXISTS percentage smallint;
-- GuesPatientRecord
CREATE TABLE IF NOT EXISTS admin.guestimatepatientx_view ();
ALTER TABLE admin.guestimatepatientx_view ADD COLUMN IF NOT EXISTS famid integer, ADD COLUMN IF NOT EXISTS guarid integer, ADD COLUMN IF NOT EXISTS patid integer, ADD COLUMN IF NOT EXISTS primbenefits numeric(14,4), ADD COLUMN IF NOT EXISTS primbenefitslastyr numeric(14,4), ADD COLUMN IF NOT EXISTS primicinscov integer, ADD COLUMN IF NOT EXISTS primicinstableid integer, ADD COLUMN IF NOT EXISTS primicmaxcovfam numeric(14,4), ADD COLUMN IF NOT EXISTS primicmaxcovperson numeric(14,4), ADD COLUMN IF NOT EXISTS primicotherdedfamily numeric(14,4), ADD COLUMN IF NOT EXISTS primicotherdedperson numeric(14,4), ADD COLUMN IF NOT EXISTS primicotherdedpersonlt numeric(14,4), ADD COLUMN IF NOT EXISTS primicprvdedfamily numeric(14,4), ADD COLUMN IF NOT EXISTS primicprvdedperson numeric(14,4), ADD COLUMN IF NOT EXISTS primicprvdedpersonlt numeric(14,4), ADD COLUMN IF NOT EXISTS primicrenewmon smallint, ADD COLUMN IF NOT EXISTS primicstddedfamily numeric(14,4), ADD COLUMN IF NOT EXISTS primicstddedperson numeric(14,4), ADD COLUMN IF NOT EXISTS primicstddedpersonlt numeric(14,4), ADD COLUMN IF NOT EXISTS priminsuredfambenefits numeric(14,4), ADD COLUMN IF NOT EXISTS priminsuredfambenefitslastyr numeric(14,4), ADD COLUMN IF NOT EXISTS priminsuredfamotherdedlastyr numeric(14,4), ADD COLUMN IF NOT EXISTS priminsuredfamotherdedmet numeric(14,4), ADD COLUMN IF NOT EXISTS priminsuredfamprvdedlastyr numeric(14,4), ADD COLUMN IF NOT EXISTS priminsuredfamprvdedmet numeric(14,4), ADD COLUMN IF NOT EXISTS priminsuredfamstddedlastyr numeric(14,4), ADD COLUMN IF NOT EXISTS priminsuredfamstddedmet numeric(14,4), ADD COLUMN IF NOT EXISTS priminsuredid integer, ADD COLUMN IF NOT EXISTS priminsuredinsplanid integer, ADD COLUMN IF NOT EXISTS primotherded numeric(14,4), ADD COLUMN IF NOT EXISTS primotherdedlastyr numeric(14,4), ADD COLUMN IF NOT EXISTS primotherdedlt numeric(14,4), ADD COLUMN IF NOT EXISTS primprvded numeric(14,4), ADD COLUMN IF NOT EXISTS primprvdedlastyr numeric(14,4), ADD COLUMN IF NOT EXISTS primprvdedlt numeric(14,4), ADD COLUMN IF NOT EXISTS primstdded numeric(14,4), ADD COLUMN IF NOT EXISTS primstddedlastyr numeric(14,4), ADD COLUMN IF NOT EXISTS primstddedlt numeric(14,4), ADD COLUMN IF NOT EXISTS secbenefits numeric(14,4), ADD COLUMN IF NOT EXISTS secbenefitslastyr numeric(14,4), ADD COLUMN IF NOT EXISTS secicinscov integer, ADD COLUMN IF NOT EXISTS secicinstableid integer, ADD COLUMN IF NOT EXISTS secicmaxcovfam numeric(14,4), ADD COLUMN IF NOT EXISTS secicmaxcovperson numeric(14,4), ADD COLUMN IF NOT EXISTS secicotherdedfamily numeric(14,4), ADD COLUMN IF NOT EXISTS secicotherdedperson numeric(14,4), ADD COLUMN IF NOT EXISTS secicotherdedpersonlt numeric(14,4), ADD COLUMN IF NOT EXISTS secicprvdedfamily numeric(14,4), ADD COLUMN IF NOT EXISTS secicprvdedperson numeric(14,4), ADD COLUMN IF NOT EXISTS secicprvdedpersonlt numeric(14,4), ADD COLUMN IF NOT EXISTS secicrenewmon smallint, ADD COLUMN IF NOT EXISTS secicstddedfamily numeric(14,4), ADD COLUMN IF NOT EXISTS secicstddedperson numeric(14,4), ADD COLUMN IF NOT EXISTS secicstddedpersonlt numeric(14,4), ADD COLUMN IF NOT EXISTS secinsuredfambenefits numeric(14,4), ADD COLUMN IF NOT EXISTS secinsuredfambenefitslastyr numeric(14,4), ADD COLUMN IF NOT EXISTS secinsuredfamotherdedlastyr numeric(14,4), ADD COLUMN IF NOT EXISTS secinsuredfamotherdedmet numeric(14,4), ADD COLUMN IF NOT EXISTS secinsuredfamprvdedlastyr numeric(14,4), ADD COLUMN IF NOT EXISTS secinsuredfamprvdedmet numeric(14,4), ADD COLUMN IF NOT EXISTS secinsuredfamstddedlastyr numeric(14,4), ADD COLUMN IF NOT EXISTS secinsuredfamstddedmet numeric(14,4), ADD COLUMN IF NOT EXISTS secinsuredid integer, ADD COLUMN IF NOT EXISTS secinsuredinsplanid integer, ADD COLUMN IF NOT EXISTS secotherded numeric(14,4), ADD COLUMN IF NOT EXISTS secotherdedlastyr numeric(14,4), ADD COLUMN IF NOT EXISTS secotherdedlt numeric(14,4), ADD COLUMN IF NOT EXISTS secprvded numeric(14,4), ADD COLUMN IF NOT EXISTS secprvdedlastyr numeric(14,4), ADD COLUMN IF NOT EXISTS secprvdedlt numeric(14,4), ADD COLUMN IF NOT EXISTS secstdded numeric(14,4), ADD COLUMN IF NOT EXISTS secstddedlastyr numeric(14,4), ADD COLUMN IF NOT EXISTS secstddedlt numeric(14,4);
CREATE SEQUENCE IF NOT EXISTS admin.guestimatepatientx_view_patid_seq START 100000 OWNED BY admin.guestimatepatientx_view.patid; ALTER TABLE admin.guestimatepatientx_view ALTER COLUMN patid SET DEFAULT nextval('admin.guestimatepatientx_view_patid_seq');
-- HealthHistItemRecord
CREATE TABLE IF NOT EXISTS admin.hhitem ();
ALTER TABLE admin.hhitem ADD COLUMN IF NOT EXISTS automodifiedtimestamp timestamp, ADD COLUMN IF NOT EXISTS critical boolean, ADD COLUMN IF NOT EXISTS description varchar, ADD COLUMN IF NOT EXISTS hhtype smallint, ADD COLUMN IF NOT EXISTS itemid integer, ADD COLUMN IF NOT EXISTS olddefid integer, ADD COLUMN IF NOT EXISTS popup boolean, ADD COLUMN IF NOT EXISTS showinquestionaire boolean, ADD COLUMN IF NOT EXISTS status boolean;
CREATE SEQUENCE IF NOT EXISTS admin.hhitem_itemid_seq START 100000 OWNED BY admin.hhitem.itemid; ALTER TABLE admin.hhitem ALTER COLUMN itemid SET DEFAULT nextval('admin.hhitem_itemid_seq');
-- HealthHistLinkRecord
CREATE TABLE IF NOT EXISTS admin.hhlinkpat_item ();
ALTER TABLE admin.hhlinkpat_item ADD COLUMN IF NOT EXISTS automodifiedtimestamp timestamp, ADD COLUMN IF NOT EXISTS critical boolean, ADD COLUMN IF NOT EXISTS enddate timestamp, ADD COLUMN IF NOT EXISTS hhitemid integer, ADD COLUMN IF NOT EXISTS linkid integer, ADD COLUMN IF NOT EXISTS note varchar, ADD COLUMN IF NOT EXISTS patid integer, ADD COLUMN IF NOT EXISTS popup boolean, ADD COLUMN IF NOT EXISTS reporteddate timestamp, ADD COLUMN IF NOT EXISTS startdate timestamp, ADD COLUMN IF NOT EXISTS status boolean;
CREATE SEQUENCE IF NOT EXISTS admin.hhlinkpat_item_linkid_seq START 100000 OWNED BY admin.hhlinkpat_item.linkid; ALTER TABLE admin.hhlinkpat_item ALTER COLUMN linkid SET DEFAULT nextval('admin.hhlinkpat_item_linkid_seq');
-- HistPatRecord
CREATE TABLE IF NOT EXISTS admin.histpat ();
ALTER TABLE admin.histpat ADD COLUMN IF NOT EXISTS firstname varchar, ADD COLUMN IF NOT EXISTS guarid integer, ADD COLUMN IF NOT EXISTS lastname varchar, ADD COLUMN IF NOT EXISTS mi varchar, ADD COLUMN IF NOT EXISTS patid integer;
-- InsPlanCustomDedMaxAmountsRecord
CREATE TABLE IF NOT EXISTS admin.ins_dedmaxamts ();
ALTER TABLE admin.ins_dedmaxamts ADD COLUMN IF NOT EXISTS dedmaxdefid integer, ADD COLUMN IF NOT EXISTS dedmaxid integer, ADD COLUMN IF NOT EXISTS entityflag smallint, ADD COLUMN IF NOT EXISTS familyannualamount numeric(14,4), ADD COLUMN IF NOT EXISTS indvannualamount numeric(14,4), ADD COLUMN IF NOT EXISTS indvlifetimeamount numeric(14,4), ADD COLUMN IF NOT EXISTS inspartyid integer, ADD COLUMN IF NOT EXISTS outofnetworkflag smallint, ADD COLUMN IF NOT EXISTS patientid integer, ADD COLUMN IF NOT EXISTS planid integer, ADD COLUMN IF NOT EXISTS yearflag smallint;
CREATE SEQUENCE IF NOT EXISTS admin.ins_dedmaxamts_dedmaxid_seq START 100000 OWNED BY admin.ins_dedmaxamts.dedmaxid; ALTER TABLE admin.ins_dedmaxamts ALTER COLUMN dedmaxid SET DEFAULT nextval('admin.ins_dedmaxamts_dedmaxid_seq');
-- InsCustDedMaxRec
CREATE TABLE IF NOT EXISTS admin.ins_dedmaxdefinitions ();
ALTER TABLE admin.ins_dedmaxdefinitions ADD COLUMN IF NOT EXISTS automodifiedtimestamp timestamp, ADD COLUMN IF NOT EXISTS description varchar, ADD COLUMN IF NOT EXISTS id integer, ADD COLUMN IF NOT EXISTS isdeductible smallint, ADD COLUMN IF NOT EXISTS planid integer;
CREATE SEQUENCE IF NOT EXISTS admin.ins_dedmaxdefinitions_id_seq START 100000 OWNED BY admin.ins_dedmaxdefinitions.id; ALTER TABLE admin.ins_dedmaxdefinitions ALTER COLUMN id SET DEFAULT nextval('admin.ins_dedmaxdefinitions_id_seq');
-- InsExceptionsRecord
CREATE TABLE IF NOT EXISTS admin.ins_exceptions ();
ALTER TABLE admin.ins_exceptions ADD COLUMN IF NOT EXISTS agemax smallint, ADD COLUMN IF NOT EXISTS agemin smallint, ADD COLUMN IF NOT EXISTS automodifiedtimestamp timestamp, ADD COLUMN IF NOT EXISTS beginproc varchar, ADD COLUMN IF NOT EXISTS coveredtoproc varchar, ADD COLUMN IF NOT EXISTS downgradetoproc varchar, ADD COLUMN IF NOT EXISTS endproc varchar, ADD COLUMN IF NOT EXISTS frequencyamount smallint, ADD COLUMN IF NOT EXISTS frequencyapplication smallint, ADD COLUMN IF NOT EXISTS frequencyperafternumber smallint, ADD COLUMN IF NOT EXISTS frequencyperiod smallint, ADD COLUMN IF NOT EXISTS note varchar, ADD COLUMN IF NOT EXISTS outofnetworkflag smallint, ADD COLUMN IF NOT EXISTS planid integer, ADD COLUMN IF NOT EXISTS sameday smallint, ADD COLUMN IF NOT EXISTS servicedescription varchar, ADD COLUMN IF NOT EXISTS sharesfrequency smallint, ADD COLUMN IF NOT EXISTS waitingperiodamount smallint, ADD COLUMN IF NOT EXISTS waitingperiodinterval smallint;
-- InsNetworkProviderRecord
CREATE TABLE IF NOT EXISTS admin.ins_networkproviders ();
ALTER TABLE admin.ins_networkproviders ADD COLUMN IF NOT EXISTS automodifiedtimestamp timestamp, ADD COLUMN IF NOT EXISTS planid integer, ADD COLUMN IF NOT EXISTS uniqueprovid integer;
-- InsOutOfNetworkRecord
CREATE TABLE IF NOT EXISTS admin.ins_outofnetwork ();
ALTER TABLE admin.ins_outofnetwork ADD COLUMN IF NOT EXISTS automodifiedtimestamp timestamp, ADD COLUMN IF NOT EXISTS beginproc varchar, ADD COLUMN IF NOT EXISTS categorydescription varchar, ADD COLUMN IF NOT EXISTS copayamount numeric(14,4), ADD COLUMN IF NOT EXISTS coveragepercent integer, ADD COLUMN IF NOT EXISTS endproc varchar, ADD COLUMN IF NOT EXISTS planid integer;
-- InsPatientInsuranceCoverageRecord
CREATE TABLE IF NOT EXISTS admin.ins_patientplandetails ();
ALTER TABLE admin.ins_patientplandetails ADD COLUMN IF NOT EXISTS automodifiedtimestamp timestamp, ADD COLUMN IF NOT EXISTS benefitbegindate timestamp, ADD COLUMN IF NOT EXISTS benefitenddate timestamp, ADD COLUMN IF NOT EXISTS insuredid integer, ADD COLUMN IF NOT EXISTS patientid integer;
-- InsPaymentMapRecord
CREATE TABLE IF NOT EXISTS admin.ins_paymentmap ();
ALTER TABLE admin.ins_paymentmap ADD COLUMN IF NOT EXISTS adacode integer, ADD COLUMN IF NOT EXISTS allowedamount numeric(14,4), ADD COLUMN IF NOT EXISTS automodifiedtimestamp timestamp, ADD COLUMN IF NOT EXISTS outofnetworkflag boolean, ADD COLUMN IF NOT EXISTS payamt numeric(14,4), ADD COLUMN IF NOT EXISTS paymapid integer, ADD COLUMN IF NOT EXISTS planid integer;
CREATE SEQUENCE IF NOT EXISTS admin.ins_paymentmap_paymapid_seq START 100000 OWNED BY admin.ins_paymentmap.paymapid; ALTER TABLE admin.ins_paymentmap ALTER COLUMN paymapid SET DEFAULT nextval('admin.ins_paymentmap_paymapid_seq');
-- InsCarrierRec, InsCarrierRecord
CREATE TABLE IF NOT EXISTS admin.inscarrier ();
ALTER TABLE admin.inscarrier ADD COLUMN IF NOT EXISTS altproccodeid smallint, ADD COLUMN IF NOT EXISTS automodifiedtimestamp timestamp, ADD COLUMN IF NOT EXISTS carrieridnum varchar, ADD COLUMN IF NOT EXISTS city varchar, ADD COLUMN IF NOT EXISTS claimfmt smallint, ADD COLUMN IF NOT EXISTS claimoptions integer, ADD COLUMN IF NOT EXISTS claimtype smallint, ADD COLUMN IF NOT EXISTS cobtype smallint, ADD COLUMN IF NOT EXISTS contact varchar, ADD COLUMN IF NOT EXISTS country varchar, ADD COLUMN IF NOT EXISTS crownsbridgespaidon smallint, ADD COLUMN IF NOT EXISTS dependentmaxage smallint, ADD COLUMN IF NOT EXISTS diagprint smallint, ADD COLUMN IF NOT EXISTS donotbillinsflag boolean, ADD COLUMN IF NOT EXISTS donotincludegroupplannameflag smallint, ADD COLUMN IF NOT EXISTS elecfmt smallint, ADD COLUMN IF NOT EXISTS eligibilitycoveragelevel smallint, ADD COLUMN IF NOT EXISTS email varchar, ADD COLUMN IF NOT EXISTS empid integer, ADD COLUMN IF NOT EXISTS fax varchar, ADD COLUMN IF NOT EXISTS feesched smallint, ADD COLUMN IF NOT EXISTS feeschtype smallint, ADD COLUMN IF NOT EXISTS groupname varchar, ADD COLUMN IF NOT EXISTS groupnum varchar, ADD COLUMN IF NOT EXISTS hmocode varchar, ADD COLUMN IF NOT EXISTS initadacodechar varchar, ADD COLUMN IF NOT EXISTS insconame varchar, ADD COLUMN IF NOT EXISTS inscov integer, ADD COLUMN IF NOT EXISTS insflag smallint, ADD COLUMN IF NOT EXISTS insid integer, ADD COLUMN IF NOT EXISTS insrepresentative varchar, ADD COLUMN IF NOT EXISTS instableid integer, ADD COLUMN IF NOT EXISTS instype smallint, ADD COLUMN IF NOT EXISTS insuranceplantype smallint, ADD COLUMN IF NOT EXISTS lastupdate timestamp, ADD COLUMN IF NOT EXISTS maxcovfam numeric(14,4), ADD COLUMN IF NOT EXISTS maxcovperson numeric(14,4), ADD COLUMN IF NOT EXISTS missingtoothclause smallint, ADD COLUMN IF NOT EXISTS nationalplanid varchar, ADD COLUMN IF NOT EXISTS oonbenefits smallint, ADD COLUMN IF NOT EXISTS ooncopay smallint, ADD COLUMN IF NOT EXISTS otherdedperfam numeric(14,4), ADD COLUMN IF NOT EXISTS otherdedperperson numeric(14,4), ADD COLUMN IF NOT EXISTS otherdedperpersonlt numeric(14,4), ADD COLUMN IF NOT EXISTS payerid varchar, ADD COLUMN IF NOT EXISTS phone varchar, ADD COLUMN IF NOT EXISTS phoneext varchar, ADD COLUMN IF NOT EXISTS providerparticipation smallint, ADD COLUMN IF NOT EXISTS prvdedperfam numeric(14,4), ADD COLUMN IF NOT EXISTS prvdedperperson numeric(14,4), ADD COLUMN IF NOT EXISTS prvdedperpersonlt numeric(14,4), ADD COLUMN IF NOT EXISTS renewmon smallint, ADD COLUMN IF NOT EXISTS secinscov smallint, ADD COLUMN IF NOT EXISTS secnum varchar, ADD COLUMN IF NOT EXISTS sourceofpayment varchar, ADD COLUMN IF NOT EXISTS staffid varchar, ADD COLUMN IF NOT EXISTS state varchar, ADD COLUMN IF NOT EXISTS stddedperfam numeric(14,4), ADD COLUMN IF NOT EXISTS stddedperperson numeric(14,4), ADD COLUMN IF NOT EXISTS stddedperpersonlt numeric(14,4), ADD COLUMN IF NOT EXISTS street1 varchar, ADD COLUMN IF NOT EXISTS street2 varchar, ADD COLUMN IF NOT EXISTS timelimit smallint, ADD COLUMN IF NOT EXISTS trojannum varchar, ADD COLUMN IF NOT EXISTS ucr smallint, ADD COLUMN IF NOT EXISTS unionnum varchar, ADD COLUMN IF NOT EXISTS waitingperiodmonths smallint, ADD COLUMN IF NOT EXISTS weburl varchar, ADD COLUMN IF NOT EXISTS xray smallint, ADD COLUMN IF NOT EXISTS zipcode varchar;
CREATE SEQUENCE IF NOT EXISTS admin.inscarrier_insid_seq START 100000 OWNED BY admin.inscarrier.insid; ALTER TABLE admin.inscarrier ALTER COLUMN insid SET DEFAULT nextval('admin.inscarrier_insid_seq');
-- InsPaymentRecord
CREATE TABLE IF NOT EXISTS admin.inspayment_view ();
ALTER TABLE admin.inspayment_view ADD COLUMN IF NOT EXISTS amt numeric(14,4), ADD COLUMN IF NOT EXISTS banknum bytea, ADD COLUMN IF NOT EXISTS checknum varchar, ADD COLUMN IF NOT EXISTS claimid integer, ADD COLUMN IF NOT EXISTS createdate timestamp, ADD COLUMN IF NOT EXISTS easypaytransid integer, ADD COLUMN IF NOT EXISTS famlink integer, ADD COLUMN IF NOT EXISTS guarid integer, ADD COLUMN IF NOT EXISTS history boolean, ADD COLUMN IF NOT EXISTS inspaytype smallint, ADD COLUMN IF NOT EXISTS patid integer, ADD COLUMN IF NOT EXISTS paymentdate timestamp, ADD COLUMN IF NOT EXISTS paymentid integer, ADD COLUMN IF NOT EXISTS provid varchar;
CREATE SEQUENCE IF NOT EXISTS admin.inspayment_view_paymentid_seq START 100000 OWNED BY admin.inspayment_view.paymentid; ALTER TABLE admin.inspayment_view ALTER COLUMN paymentid SET DEFAULT nextval('admin.inspayment_view_paymentid_seq');
-- InsurancePayorRecord
CREATE TABLE IF NOT EXISTS admin.inspayor ();
ALTER TABLE admin.inspayor ADD COLUMN IF NOT EXISTS automodifiedtimestamp timestamp, ADD COLUMN IF NOT EXISTS dbid integer, ADD COLUMN IF NOT EXISTS isdefault boolean, ADD COLUMN IF NOT EXISTS ismedical boolean, ADD COLUMN IF NOT EXISTS isrealtime boolean, ADD COLUMN IF NOT EXISTS participationlevel varchar, ADD COLUMN IF NOT EXISTS payorid varchar, ADD COLUMN IF NOT EXISTS payorname varchar, ADD COLUMN IF NOT EXISTS sourceofpayment varchar;
CREATE SEQUENCE IF NOT EXISTS admin.inspayor_dbid_seq START 100000 OWNED BY admin.inspayor.dbid; ALTER TABLE admin.inspayor ALTER COLUMN dbid SET DEFAULT nextval('admin.inspayor_dbid_seq');
-- InsTab2Record
CREATE TABLE IF NOT EXISTS admin.instab2 ();
ALTER TABLE admin.instab2 ADD COLUMN IF NOT EXISTS automodifiedtimestamp timestamp, ADD COLUMN IF NOT EXISTS begproc varchar, ADD COLUMN IF NOT EXISTS copayment numeric(14,4), ADD COLUMN IF NOT EXISTS cutoffage smallint, ADD COLUMN IF NOT EXISTS dedtype smallint, ADD COLUMN IF NOT EXISTS endproc varchar, ADD COLUMN IF NOT EXISTS instabid integer, ADD COLUMN IF NOT EXISTS name varchar, ADD COLUMN IF NOT EXISTS percentpay smallint, ADD COLUMN IF NOT EXISTS preauthreq smallint;
-- InsuredRecord
CREATE TABLE IF NOT EXISTS admin.insured ();
ALTER TABLE admin.insured ADD COLUMN IF NOT EXISTS automodifiedtimestamp timestamp, ADD COLUMN IF NOT EXISTS benefitbegindate timestamp, ADD COLUMN IF NOT EXISTS fambenefits numeric(14,4), ADD COLUMN IF NOT EXISTS fambenefitslastyr numeric(14,4), ADD COLUMN IF NOT EXISTS famotherdedlastyr numeric(14,4), ADD COLUMN IF NOT EXISTS famotherdedmet numeric(14,4), ADD COLUMN IF NOT EXISTS famprvdedlastyr numeric(14,4), ADD COLUMN IF NOT EXISTS famprvdedmet numeric(14,4), ADD COLUMN IF NOT EXISTS famstddedlastyr numeric(14,4), ADD COLUMN IF NOT EXISTS famstddedmet numeric(14,4), ADD COLUMN IF NOT EXISTS idnum varchar, ADD COLUMN IF NOT EXISTS idnum2 varchar, ADD COLUMN IF NOT EXISTS ins smallint, ADD COLUMN IF NOT EXISTS inspartyid integer, ADD COLUMN IF NOT EXISTS insplanid integer, ADD COLUMN IF NOT EXISTS insuredid integer, ADD COLUMN IF NOT EXISTS ptrcount smallint, ADD COLUMN IF NOT EXISTS sigonfile smallint;
CREATE SEQUENCE IF NOT EXISTS admin.insured_insuredid_seq START 100000 OWNED BY admin.insured.insuredid; ALTER TABLE admin.insured ALTER COLUMN insuredid SET DEFAULT nextval('admin.insured_insuredid_seq');
-- VALDETIALabCaseStatusRecord
CREATE TABLE IF NOT EXISTS admin.lc_ddxlabcase ();
ALTER TABLE admin.lc_ddxlabcase ADD COLUMN IF NOT EXISTS appointmentid integer, ADD COLUMN IF NOT EXISTS automodifiedtimestamp timestamp, ADD COLUMN IF NOT EXISTS ddxlabcaseid integer, ADD COLUMN IF NOT EXISTS ddxlabid integer, ADD COLUMN IF NOT EXISTS patientid integer, ADD COLUMN IF NOT EXISTS statusid integer;
-- LcmShipRecord
CREATE TABLE IF NOT EXISTS admin.lcmship ();
ALTER TABLE admin.lcmship ADD COLUMN IF NOT EXISTS dropofftime varchar, ADD COLUMN IF NOT EXISTS flags smallint, ADD COLUMN IF NOT EXISTS lcmshipid integer, ADD COLUMN IF NOT EXISTS lcmshiptype smallint, ADD COLUMN IF NOT EXISTS name varchar, ADD COLUMN IF NOT EXISTS pickuptime varchar;
-- LogFileEntryRecord, RTaskErrorLog
CREATE TABLE IF NOT EXISTS admin.logfileentry ();
ALTER TABLE admin.logfileentry ADD COLUMN IF NOT EXISTS automodifiedtimestamp timestamp, ADD COLUMN IF NOT EXISTS createtimestamp timestamp, ADD COLUMN IF NOT EXISTS data varchar, ADD COLUMN IF NOT EXISTS logid integer, ADD COLUMN IF NOT EXISTS logtype integer, ADD COLUMN IF NOT EXISTS name varchar, ADD COLUMN IF NOT EXISTS runtime integer, ADD COLUMN IF NOT EXISTS status integer;
CREATE SEQUENCE IF NOT EXISTS admin.logfileentry_logid_seq START 100000 OWNED BY admin.logfileentry.logid; ALTER TABLE admin.logfileentry ALTER COLUMN logid SET DEFAULT nextval('admin.logfileentry_logid_seq');
-- MedicalLogRecord
CREATE TABLE IF NOT EXISTS admin.medlog ();
ALTER TABLE admin.medlog ADD COLUMN IF NOT EXISTS amacptcode varchar, ADD COLUMN IF NOT EXISTS amtpreauth numeric(14,4), ADD COLUMN IF NOT EXISTS amtpriminspaid numeric(14,4), ADD COLUMN IF NOT EXISTS amtsecinspaid numeric(14,4), ADD COLUMN IF NOT EXISTS amtsecinspreauth numeric(14,4), ADD COLUMN IF NOT EXISTS amtsecinspreauthbills smallint, ADD COLUMN IF NOT EXISTS amtsecinspreauthcents smallint, ADD COLUMN IF NOT EXISTS anestminutes smallint, ADD COLUMN IF NOT EXISTS authstatus smallint, ADD COLUMN IF NOT EXISTS authstatus2 smallint, ADD COLUMN IF NOT EXISTS automodifiedtimestamp timestamp, ADD COLUMN IF NOT EXISTS claimid integer, ADD COLUMN IF NOT EXISTS enddate timestamp, ADD COLUMN IF NOT EXISTS icd9cmcode1 varchar, ADD COLUMN IF NOT EXISTS icd9cmcode2 varchar, ADD COLUMN IF NOT EXISTS icd9cmcode3 varchar, ADD COLUMN IF NOT EXISTS icd9cmcode4 varchar, ADD COLUMN IF NOT EXISTS modifiers1 varchar, ADD COLUMN IF NOT EXISTS modifiers2 varchar, ADD COLUMN IF NOT EXISTS modifiers3 varchar, ADD COLUMN IF NOT EXISTS numofunits smallint, ADD COLUMN IF NOT EXISTS patid integer, ADD COLUMN IF NOT EXISTS preauthid integer, ADD COLUMN IF NOT EXISTS procid integer, ADD COLUMN IF NOT EXISTS serviceplace varchar, ADD COLUMN IF NOT EXISTS servicetype varchar;
-- ChartNotationRecord
CREATE TABLE IF NOT EXISTS admin.notation ();
ALTER TABLE admin.notation ADD COLUMN IF NOT EXISTS automodifiedtimestamp timestamp, ADD COLUMN IF NOT EXISTS entityid integer, ADD COLUMN IF NOT EXISTS notationtype smallint, ADD COLUMN IF NOT EXISTS strokes bytea;
-- RscOpRecord
CREATE TABLE IF NOT EXISTS admin.operatory_view ();
ALTER TABLE admin.operatory_view ADD COLUMN IF NOT EXISTS idnum smallint, ADD COLUMN IF NOT EXISTS opid varchar, ADD COLUMN IF NOT EXISTS title varchar;
CREATE SEQUENCE IF NOT EXISTS admin.operatory_view_opid_seq START 100000 OWNED BY admin.operatory_view.opid; ALTER TABLE admin.operatory_view ALTER COLUMN opid SET DEFAULT nextval('admin.operatory_view_opid_seq');
-- OptionsRecord
CREATE TABLE IF NOT EXISTS admin.options ();
ALTER TABLE admin.options ADD COLUMN IF NOT EXISTS automodifiedtimestamp timestamp, ADD COLUMN IF NOT EXISTS optionkey varchar, ADD COLUMN IF NOT EXISTS optionsection varchar, ADD COLUMN IF NOT EXISTS optionvalue varchar;
-- Paint2dRecord
CREATE TABLE IF NOT EXISTS admin.paintx ();
ALTER TABLE admin.paintx ADD COLUMN IF NOT EXISTS automodifiedtimestamp timestamp, ADD COLUMN IF NOT EXISTS cmdcount smallint, ADD COLUMN IF NOT EXISTS paintcatetoryid smallint, ADD COLUMN IF NOT EXISTS paintxdata bytea, ADD COLUMN IF NOT EXISTS surfacesbitmask smallint, ADD COLUMN IF NOT EXISTS toothimageid smallint;
-- PatAlertLink
CREATE TABLE IF NOT EXISTS admin.palink ();
ALTER TABLE admin.palink ADD COLUMN IF NOT EXISTS alertuid integer, ADD COLUMN IF NOT EXISTS guarid integer, ADD COLUMN IF NOT EXISTS palinkid integer, ADD COLUMN IF NOT EXISTS patid integer;
-- PartnerAuthRecord
CREATE TABLE IF NOT EXISTS admin.partnerauth ();
ALTER TABLE admin.partnerauth ADD COLUMN IF NOT EXISTS authedmachine varchar, ADD COLUMN IF NOT EXISTS automodifiedtimestamp timestamp, ADD COLUMN IF NOT EXISTS generateduser varchar, ADD COLUMN IF NOT EXISTS revoked boolean, ADD COLUMN IF NOT EXISTS userauthed boolean, ADD COLUMN IF NOT EXISTS userid varchar;
-- AttachmentProviderRecord, HiddenTaskTemplateRecord, MessageHandlerRecord, PartnerComponentRecord, RegisteredReportTemplateRecord, RegisterPartnerComponentClass, TaskTemplateRecord
CREATE TABLE IF NOT EXISTS admin.partnercomp ();
ALTER TABLE admin.partnercomp ADD COLUMN IF NOT EXISTS additionalinfo bytea, ADD COLUMN IF NOT EXISTS assemblydir varchar, ADD COLUMN IF NOT EXISTS assemblyname varchar, ADD COLUMN IF NOT EXISTS automodifiedtimestamp timestamp, ADD COLUMN IF NOT EXISTS classname varchar, ADD COLUMN IF NOT EXISTS componentstate integer, ADD COLUMN IF NOT EXISTS componenttype integer, ADD COLUMN IF NOT EXISTS guid varchar, ADD COLUMN IF NOT EXISTS machinename varchar, ADD COLUMN IF NOT EXISTS title varchar;
-- PatientAlertsRecord
CREATE TABLE IF NOT EXISTS admin.patalerts ();
ALTER TABLE admin.patalerts ADD COLUMN IF NOT EXISTS alertid integer, ADD COLUMN IF NOT EXISTS alerttype smallint, ADD COLUMN IF NOT EXISTS always smallint, ADD COLUMN IF NOT EXISTS apptsymbol smallint, ADD COLUMN IF NOT EXISTS automodifiedtimestamp timestamp, ADD COLUMN IF NOT EXISTS balance smallint, ADD COLUMN IF NOT EXISTS createdate timestamp, ADD COLUMN IF NOT EXISTS descript varchar, ADD COLUMN IF NOT EXISTS displayareas1 integer, ADD COLUMN IF NOT EXISTS displayareas2 integer, ADD COLUMN IF NOT EXISTS enddate timestamp, ADD COLUMN IF NOT EXISTS guarid integer, ADD COLUMN IF NOT EXISTS modifieddate timestamp, ADD COLUMN IF NOT EXISTS noshowtoday timestamp, ADD COLUMN IF NOT EXISTS patid integer, ADD COLUMN IF NOT EXISTS startdate timestamp;
CREATE SEQUENCE IF NOT EXISTS admin.patalerts_alertid_seq START 100000 OWNED BY admin.patalerts.alertid; ALTER TABLE admin.patalerts ALTER COLUMN alertid SET DEFAULT nextval('admin.patalerts_alertid_seq');
-- PatientEMailRecord, PatientRecord, PatRecord, SelectPatientRecord, SmallPatientRecord
CREATE TABLE IF NOT EXISTS admin.patient ();
ALTER TABLE admin.patient ADD COLUMN IF NOT EXISTS addrid integer, ADD COLUMN IF NOT EXISTS automodifiedtimestamp timestamp, ADD COLUMN IF NOT EXISTS birthdate timestamp, ADD COLUMN IF NOT EXISTS chartnum varchar, ADD COLUMN IF NOT EXISTS emailaddr varchar, ADD COLUMN IF NOT EXISTS famid integer, ADD COLUMN IF NOT EXISTS fax varchar, ADD COLUMN IF NOT EXISTS firstname varchar, ADD COLUMN IF NOT EXISTS firstvisit timestamp, ADD COLUMN IF NOT EXISTS guarid integer, ADD COLUMN IF NOT EXISTS isguar boolean, ADD COLUMN IF NOT EXISTS isheadofhouse boolean, ADD COLUMN IF NOT EXISTS lastname varchar, ADD COLUMN IF NOT EXISTS mi varchar, ADD COLUMN IF NOT EXISTS otherphone varchar, ADD COLUMN IF NOT EXISTS pager varchar, ADD COLUMN IF NOT EXISTS patguid varchar, ADD COLUMN IF NOT EXISTS patid integer, ADD COLUMN IF NOT EXISTS prefname varchar, ADD COLUMN IF NOT EXISTS primbenefits numeric(14,4), ADD COLUMN IF NOT EXISTS primbenefitslastyr numeric(14,4), ADD COLUMN IF NOT EXISTS priminsuredid integer, ADD COLUMN IF NOT EXISTS primotherded numeric(14,4), ADD COLUMN IF NOT EXISTS primotherdedlastyr numeric(14,4), ADD COLUMN IF NOT EXISTS primotherdedlt numeric(14,4), ADD COLUMN IF NOT EXISTS primprvded numeric(14,4), ADD COLUMN IF NOT EXISTS primprvdedlastyr numeric(14,4), ADD COLUMN IF NOT EXISTS primprvdedlt numeric(14,4), ADD COLUMN IF NOT EXISTS primstdded numeric(14,4), ADD COLUMN IF NOT EXISTS primstddedlastyr numeric(14,4), ADD COLUMN IF NOT EXISTS primstddedlt numeric(14,4), ADD COLUMN IF NOT EXISTS provid1 varchar, ADD COLUMN IF NOT EXISTS provid2 varchar, ADD COLUMN IF NOT EXISTS secbenefits numeric(14,4), ADD COLUMN IF NOT EXISTS secbenefitslastyr numeric(14,4), ADD COLUMN IF NOT EXISTS secinsuredid integer, ADD COLUMN IF NOT EXISTS secotherded numeric(14,4), ADD COLUMN IF NOT EXISTS secotherdedlastyr numeric(14,4), ADD COLUMN IF NOT EXISTS secotherdedlt numeric(14,4), ADD COLUMN IF NOT EXISTS secprvded numeric(14,4), ADD COLUMN IF NOT EXISTS secprvdedlastyr numeric(14,4), ADD COLUMN IF NOT EXISTS secprvdedlt numeric(14,4), ADD COLUMN IF NOT EXISTS secstdded numeric(14,4), ADD COLUMN IF NOT EXISTS secstddedlastyr numeric(14,4), ADD COLUMN IF NOT EXISTS secstddedlt numeric(14,4), ADD COLUMN IF NOT EXISTS ssn varchar, ADD COLUMN IF NOT EXISTS status smallint, ADD COLUMN IF NOT EXISTS workphone varchar;
CREATE SEQUENCE IF NOT EXISTS admin.patient_patid_seq START 100000 OWNED BY admin.patient.patid; ALTER TABLE admin.patient ALTER COLUMN patid SET DEFAULT nextval('admin.patient_patid_seq');
-- PayplanRecord, PayPlanRecord
CREATE TABLE IF NOT EXISTS admin.payplan ();
ALTER TABLE admin.payplan ADD COLUMN IF NOT EXISTS autoflag smallint, ADD COLUMN IF NOT EXISTS automodifiedtimestamp timestamp, ADD COLUMN IF NOT EXISTS chargeamt numeric(14,4), ADD COLUMN IF NOT EXISTS chargesmadenum smallint, ADD COLUMN IF NOT EXISTS chargesremnum smallint, ADD COLUMN IF NOT EXISTS firstchargedate timestamp, ADD COLUMN IF NOT EXISTS guarid integer, ADD COLUMN IF NOT EXISTS initcharge numeric(14,4), ADD COLUMN IF NOT EXISTS lastcharge numeric(14,4), ADD COLUMN IF NOT EXISTS lastchargedate timestamp, ADD COLUMN IF NOT EXISTS patid integer, ADD COLUMN IF NOT EXISTS payplandate timestamp, ADD COLUMN IF NOT EXISTS payplantype smallint, ADD COLUMN IF NOT EXISTS proccode varchar, ADD COLUMN IF NOT EXISTS proccodeid integer, ADD COLUMN IF NOT EXISTS provid varchar, ADD COLUMN IF NOT EXISTS total numeric(14,4), ADD COLUMN IF NOT EXISTS totalcharges numeric(14,4), ADD COLUMN IF NOT EXISTS totalchargesnum smallint;
-- PELinkRecord
CREATE TABLE IF NOT EXISTS admin.pelink ();
ALTER TABLE admin.pelink ADD COLUMN IF NOT EXISTS automodifiedtimestamp timestamp, ADD COLUMN IF NOT EXISTS procid integer, ADD COLUMN IF NOT EXISTS topicid integer;
-- PerioRecord
CREATE TABLE IF NOT EXISTS admin.periomouth ();
ALTER TABLE admin.periomouth ADD COLUMN IF NOT EXISTS automodifiedtimestamp timestamp, ADD COLUMN IF NOT EXISTS casetype smallint, ADD COLUMN IF NOT EXISTS history boolean, ADD COLUMN IF NOT EXISTS notes bytea, ADD COLUMN IF NOT EXISTS patid integer, ADD COLUMN IF NOT EXISTS patstatus smallint, ADD COLUMN IF NOT EXISTS periodate timestamp, ADD COLUMN IF NOT EXISTS periostatus smallint, ADD COLUMN IF NOT EXISTS provid varchar;
-- PETopicRecord
CREATE TABLE IF NOT EXISTS admin.petopic ();
ALTER TABLE admin.petopic ADD COLUMN IF NOT EXISTS automodifiedtimestamp timestamp, ADD COLUMN IF NOT EXISTS categoryid smallint, ADD COLUMN IF NOT EXISTS multimediafilename varchar, ADD COLUMN IF NOT EXISTS printgraphicfilename varchar, ADD COLUMN IF NOT EXISTS printtextfilename varchar, ADD COLUMN IF NOT EXISTS title varchar, ADD COLUMN IF NOT EXISTS topicid integer, ADD COLUMN IF NOT EXISTS topictype smallint;
CREATE SEQUENCE IF NOT EXISTS admin.petopic_topicid_seq START 100000 OWNED BY admin.petopic.topicid; ALTER TABLE admin.petopic ALTER COLUMN topicid SET DEFAULT nextval('admin.petopic_topicid_seq');
-- PmtAgreeRecord
CREATE TABLE IF NOT EXISTS admin.pmtagree ();
ALTER TABLE admin.pmtagree ADD COLUMN IF NOT EXISTS agreementdate timestamp, ADD COLUMN IF NOT EXISTS agreementid integer, ADD COLUMN IF NOT EXISTS agreementtype smallint, ADD COLUMN IF NOT EXISTS automodifiedtimestamp timestamp, ADD COLUMN IF NOT EXISTS creditcardtokenid integer, ADD COLUMN IF NOT EXISTS descript varchar, ADD COLUMN IF NOT EXISTS financecharge numeric(14,4), ADD COLUMN IF NOT EXISTS firstpaymentdate timestamp, ADD COLUMN IF NOT EXISTS graceperiod smallint, ADD COLUMN IF NOT EXISTS guarid integer, ADD COLUMN IF NOT EXISTS interval smallint, ADD COLUMN IF NOT EXISTS latecharge numeric(14,4), ADD COLUMN IF NOT EXISTS minbalancetocharge numeric(14,4), ADD COLUMN IF NOT EXISTS minlatecharge numeric(14,4), ADD COLUMN IF NOT EXISTS pabalance numeric(14,4), ADD COLUMN IF NOT EXISTS paymentamt numeric(14,4), ADD COLUMN IF NOT EXISTS paymentcount smallint;
CREATE SEQUENCE IF NOT EXISTS admin.pmtagree_agreementid_seq START 100000 OWNED BY admin.pmtagree.agreementid; ALTER TABLE admin.pmtagree ALTER COLUMN agreementid SET DEFAULT nextval('admin.pmtagree_agreementid_seq');
-- PostDatedChequeRecord
CREATE TABLE IF NOT EXISTS admin.postdate ();
ALTER TABLE admin.postdate ADD COLUMN IF NOT EXISTS allocationmethod integer, ADD COLUMN IF NOT EXISTS applytopmtagmt boolean, ADD COLUMN IF NOT EXISTS automodifiedtimestamp timestamp, ADD COLUMN IF NOT EXISTS banknumber varchar, ADD COLUMN IF NOT EXISTS chequeamt numeric(14,4), ADD COLUMN IF NOT EXISTS chequedate timestamp, ADD COLUMN IF NOT EXISTS chequeid integer, ADD COLUMN IF NOT EXISTS chequenumber varchar, ADD COLUMN IF NOT EXISTS createdate timestamp, ADD COLUMN IF NOT EXISTS patid integer, ADD COLUMN IF NOT EXISTS paytypeid integer, ADD COLUMN IF NOT EXISTS provid varchar, ADD COLUMN IF NOT EXISTS splitmethod integer;
CREATE SEQUENCE IF NOT EXISTS admin.postdate_chequeid_seq START 100000 OWNED BY admin.postdate.chequeid; ALTER TABLE admin.postdate ALTER COLUMN chequeid SET DEFAULT nextval('admin.postdate_chequeid_seq');
-- PQ_Form, QFormRecord
CREATE TABLE IF NOT EXISTS admin.pq_form ();
ALTER TABLE admin.pq_form ADD COLUMN IF NOT EXISTS automodifiedtimestamp timestamp, ADD COLUMN IF NOT EXISTS categoryid smallint, ADD COLUMN IF NOT EXISTS formflags integer, ADD COLUMN IF NOT EXISTS formguid varchar, ADD COLUMN IF NOT EXISTS formid integer, ADD COLUMN IF NOT EXISTS formname varchar, ADD COLUMN IF NOT EXISTS formrespondenttype smallint, ADD COLUMN IF NOT EXISTS formuniqueid integer, ADD COLUMN IF NOT EXISTS formversion integer, ADD COLUMN IF NOT EXISTS isactive boolean, ADD COLUMN IF NOT EXISTS monthstoexpiration smallint, ADD COLUMN IF NOT EXISTS versiondate timestamp;
CREATE SEQUENCE IF NOT EXISTS admin.pq_form_formuniqueid_seq START 100000 OWNED BY admin.pq_form.formuniqueid; ALTER TABLE admin.pq_form ALTER COLUMN formuniqueid SET DEFAULT nextval('admin.pq_form_formuniqueid_seq');
-- QFormQuestionLinkRecord
CREATE TABLE IF NOT EXISTS admin.pq_formquest ();
ALTER TABLE admin.pq_formquest ADD COLUMN IF NOT EXISTS automodifiedtimestamp timestamp, ADD COLUMN IF NOT EXISTS formquestionuid integer, ADD COLUMN IF NOT EXISTS formuniqueid integer, ADD COLUMN IF NOT EXISTS questionorder smallint, ADD COLUMN IF NOT EXISTS questionuniqueid integer;
CREATE SEQUENCE IF NOT EXISTS admin.pq_formquest_formquestionuid_seq START 100000 OWNED BY admin.pq_formquest.formquestionuid; ALTER TABLE admin.pq_formquest ALTER COLUMN formquestionuid SET DEFAULT nextval('admin.pq_formquest_formquestionuid_seq');
-- QQuestionRecord
CREATE TABLE IF NOT EXISTS admin.pq_question ();
ALTER TABLE admin.pq_question ADD COLUMN IF NOT EXISTS automodifiedtimestamp timestamp, ADD COLUMN IF NOT EXISTS questionid integer, ADD COLUMN IF NOT EXISTS questioninfo varchar, ADD COLUMN IF NOT EXISTS questiontype smallint, ADD COLUMN IF NOT EXISTS questionuniqueid integer, ADD COLUMN IF NOT EXISTS questionversion integer, ADD COLUMN IF NOT EXISTS versiondate timestamp;
CREATE SEQUENCE IF NOT EXISTS admin.pq_question_questionuniqueid_seq START 100000 OWNED BY admin.pq_question.questionuniqueid; ALTER TABLE admin.pq_question ALTER COLUMN questionuniqueid SET DEFAULT nextval('admin.pq_question_questionuniqueid_seq');
-- QResponseRecord
CREATE TABLE IF NOT EXISTS admin.pq_response ();
ALTER TABLE admin.pq_response ADD COLUMN IF NOT EXISTS automodifiedtimestamp timestamp, ADD COLUMN IF NOT EXISTS questionuniqueid integer, ADD COLUMN IF NOT EXISTS responseinfo varchar, ADD COLUMN IF NOT EXISTS responsesetuniqueid integer, ADD COLUMN IF NOT EXISTS responsetype smallint, ADD COLUMN IF NOT EXISTS responseuniqueid integer;
CREATE SEQUENCE IF NOT EXISTS admin.pq_response_responseuniqueid_seq START 100000 OWNED BY admin.pq_response.responseuniqueid; ALTER TABLE admin.pq_response ALTER COLUMN responseuniqueid SET DEFAULT nextval('admin.pq_response_responseuniqueid_seq');
-- PQ_ResponseSet, QManageResponses, QResponseSetRecord
CREATE TABLE IF NOT EXISTS admin.pq_responseset ();
ALTER TABLE admin.pq_responseset ADD COLUMN IF NOT EXISTS apptdate timestamp, ADD COLUMN IF NOT EXISTS automodifiedtimestamp timestamp, ADD COLUMN IF NOT EXISTS entrydate timestamp, ADD COLUMN IF NOT EXISTS formuniqueid integer, ADD COLUMN IF NOT EXISTS modifieddate timestamp, ADD COLUMN IF NOT EXISTS newpatguid varchar, ADD COLUMN IF NOT EXISTS patsignatureid integer, ADD COLUMN IF NOT EXISTS provsignatureid integer, ADD COLUMN IF NOT EXISTS respondentpatid integer, ADD COLUMN IF NOT EXISTS respondentprovid varchar, ADD COLUMN IF NOT EXISTS respondenttype smallint, ADD COLUMN IF NOT EXISTS responsedate timestamp, ADD COLUMN IF NOT EXISTS responsesetflags integer, ADD COLUMN IF NOT EXISTS responsesetprovid varchar, ADD COLUMN IF NOT EXISTS responsesetuniqueid integer, ADD COLUMN IF NOT EXISTS signrelationtopat varchar, ADD COLUMN IF NOT EXISTS witnesssignatureid integer;
CREATE SEQUENCE IF NOT EXISTS admin.pq_responseset_responsesetuniqueid_seq START 100000 OWNED BY admin.pq_responseset.responsesetuniqueid; ALTER TABLE admin.pq_responseset ALTER COLUMN responsesetuniqueid SET DEFAULT nextval('admin.pq_responseset_responsesetuniqueid_seq');
-- MultiCodeRecord, ProcCodeRecord, ProcedureCodeRecord, ProcPatientFriendlyRecord
CREATE TABLE IF NOT EXISTS admin.proccode ();
ALTER TABLE admin.proccode ADD COLUMN IF NOT EXISTS abbrevdescript varchar, ADD COLUMN IF NOT EXISTS adacode varchar, ADD COLUMN IF NOT EXISTS addtlcodesflag smallint, ADD COLUMN IF NOT EXISTS alt1 varchar, ADD COLUMN IF NOT EXISTS alt2 varchar, ADD COLUMN IF NOT EXISTS alt3 varchar, ADD COLUMN IF NOT EXISTS antcode varchar, ADD COLUMN IF NOT EXISTS appttype smallint, ADD COLUMN IF NOT EXISTS automodifiedtimestamp timestamp, ADD COLUMN IF NOT EXISTS autorecall smallint, ADD COLUMN IF NOT EXISTS bicuspidcode varchar, ADD COLUMN IF NOT EXISTS category smallint, ADD COLUMN IF NOT EXISTS chartshow boolean, ADD COLUMN IF NOT EXISTS condition smallint, ADD COLUMN IF NOT EXISTS currentmulitcode smallint, ADD COLUMN IF NOT EXISTS defaultdescription varchar, ADD COLUMN IF NOT EXISTS descript varchar, ADD COLUMN IF NOT EXISTS diagcode smallint, ADD COLUMN IF NOT EXISTS diagflag smallint, ADD COLUMN IF NOT EXISTS diagnotetoclin smallint, ADD COLUMN IF NOT EXISTS donotbillinsflag boolean, ADD COLUMN IF NOT EXISTS donotsetlastvisit boolean, ADD COLUMN IF NOT EXISTS followup smallint, ADD COLUMN IF NOT EXISTS labexpense numeric(14,4), ADD COLUMN IF NOT EXISTS laymandescript varchar, ADD COLUMN IF NOT EXISTS mapcode1 varchar, ADD COLUMN IF NOT EXISTS mapcode2 varchar, ADD COLUMN IF NOT EXISTS mapcode3 varchar, ADD COLUMN IF NOT EXISTS mapcode4 varchar, ADD COLUMN IF NOT EXISTS mapcode5 varchar, ADD COLUMN IF NOT EXISTS matexpense numeric(14,4), ADD COLUMN IF NOT EXISTS medcrosscode smallint, ADD COLUMN IF NOT EXISTS minlen smallint, ADD COLUMN IF NOT EXISTS multicode boolean, ADD COLUMN IF NOT EXISTS multicode1id integer, ADD COLUMN IF NOT EXISTS multicode1infoa smallint, ADD COLUMN IF NOT EXISTS multicode1infob smallint, ADD COLUMN IF NOT EXISTS multicode2id integer, ADD COLUMN IF NOT EXISTS multicode2infoa smallint, ADD COLUMN IF NOT EXISTS multicode2infob smallint, ADD COLUMN IF NOT EXISTS multicode3id integer, ADD COLUMN IF NOT EXISTS multicode3infoa smallint, ADD COLUMN IF NOT EXISTS multicode3infob smallint, ADD COLUMN IF NOT EXISTS multicode4id integer, ADD COLUMN IF NOT EXISTS multicode4infoa smallint, ADD COLUMN IF NOT EXISTS multicode4infob smallint, ADD COLUMN IF NOT EXISTS multicode5id integer, ADD COLUMN IF NOT EXISTS multicode5infoa smallint, ADD COLUMN IF NOT EXISTS multicode5infob smallint, ADD COLUMN IF NOT EXISTS multicode6id integer, ADD COLUMN IF NOT EXISTS multicode6infoa smallint, ADD COLUMN IF NOT EXISTS multicode6infob smallint, ADD COLUMN IF NOT EXISTS multicode7id integer, ADD COLUMN IF NOT EXISTS multicode7infoa smallint, ADD COLUMN IF NOT EXISTS multicode7infob smallint, ADD COLUMN IF NOT EXISTS multicode8id integer, ADD COLUMN IF NOT EXISTS multicode8infoa smallint, ADD COLUMN IF NOT EXISTS multicode8infob smallint, ADD COLUMN IF NOT EXISTS multicodetype integer, ADD COLUMN IF NOT EXISTS multinumofcodes smallint, ADD COLUMN IF NOT EXISTS nestmulticode smallint, ADD COLUMN IF NOT EXISTS noteid integer, ADD COLUMN IF NOT EXISTS notetoclin smallint, ADD COLUMN IF NOT EXISTS notinsrelated smallint, ADD COLUMN IF NOT EXISTS paintid smallint, ADD COLUMN IF NOT EXISTS pattern1 smallint, ADD COLUMN IF NOT EXISTS pattern2 smallint, ADD COLUMN IF NOT EXISTS pattern3 smallint, ADD COLUMN IF NOT EXISTS pattern4 smallint, ADD COLUMN IF NOT EXISTS pattern5 smallint, ADD COLUMN IF NOT EXISTS pattern6 smallint, ADD COLUMN IF NOT EXISTS permanent smallint, ADD COLUMN IF NOT EXISTS permcode varchar, ADD COLUMN IF NOT EXISTS postcode varchar, ADD COLUMN IF NOT EXISTS primcode varchar, ADD COLUMN IF NOT EXISTS printnote smallint, ADD COLUMN IF NOT EXISTS proccodeid integer, ADD COLUMN IF NOT EXISTS rangeend smallint, ADD COLUMN IF NOT EXISTS rangestart smallint, ADD COLUMN IF NOT EXISTS removetooth smallint, ADD COLUMN IF NOT EXISTS replacementcode varchar, ADD COLUMN IF NOT EXISTS rvu smallint, ADD COLUMN IF NOT EXISTS startcompdatereq smallint, ADD COLUMN IF NOT EXISTS tooth1 smallint, ADD COLUMN IF NOT EXISTS tooth2 smallint, ADD COLUMN IF NOT EXISTS tooth3 smallint, ADD COLUMN IF NOT EXISTS tooth4 smallint, ADD COLUMN IF NOT EXISTS tooth5 smallint, ADD COLUMN IF NOT EXISTS tooth6 smallint, ADD COLUMN IF NOT EXISTS tooth7 smallint, ADD COLUMN IF NOT EXISTS tooth8 smallint, ADD COLUMN IF NOT EXISTS treatflag smallint, ADD COLUMN IF NOT EXISTS treatmentarea smallint;
CREATE SEQUENCE IF NOT EXISTS admin.proccode_proccodeid_seq START 100000 OWNED BY admin.proccode.proccodeid; ALTER TABLE admin.proccode ALTER COLUMN proccodeid SET DEFAULT nextval('admin.proccode_proccodeid_seq');
-- ProcTxRecord
CREATE TABLE IF NOT EXISTS admin.proctx_view ();
ALTER TABLE admin.proctx_view ADD COLUMN IF NOT EXISTS amt numeric(14,4), ADD COLUMN IF NOT EXISTS chartstatus smallint, ADD COLUMN IF NOT EXISTS createdate timestamp, ADD COLUMN IF NOT EXISTS guarid integer, ADD COLUMN IF NOT EXISTS invalidasofflagstpdate timestamp, ADD COLUMN IF NOT EXISTS patid integer, ADD COLUMN IF NOT EXISTS procdate timestamp, ADD COLUMN IF NOT EXISTS procid integer, ADD COLUMN IF NOT EXISTS provid varchar, ADD COLUMN IF NOT EXISTS txcaseid integer;
CREATE SEQUENCE IF NOT EXISTS admin.proctx_view_procid_seq START 100000 OWNED BY admin.proctx_view.procid; ALTER TABLE admin.proctx_view ALTER COLUMN procid SET DEFAULT nextval('admin.proctx_view_procid_seq');
-- ProviderAccountStateRecord, ProviderRecord
CREATE TABLE IF NOT EXISTS admin.provider_view ();
ALTER TABLE admin.provider_view ADD COLUMN IF NOT EXISTS adaregistrationid varchar, ADD COLUMN IF NOT EXISTS bluecrossid varchar, ADD COLUMN IF NOT EXISTS bluecrossstate smallint, ADD COLUMN IF NOT EXISTS city varchar, ADD COLUMN IF NOT EXISTS claimsignature smallint, ADD COLUMN IF NOT EXISTS country varchar, ADD COLUMN IF NOT EXISTS depositslip varchar, ADD COLUMN IF NOT EXISTS drugid varchar, ADD COLUMN IF NOT EXISTS externalid varchar, ADD COLUMN IF NOT EXISTS feesched smallint, ADD COLUMN IF NOT EXISTS firstname varchar, ADD COLUMN IF NOT EXISTS inactive boolean, ADD COLUMN IF NOT EXISTS isnonperson boolean, ADD COLUMN IF NOT EXISTS lastname varchar, ADD COLUMN IF NOT EXISTS medicaid varchar, ADD COLUMN IF NOT EXISTS medicareid varchar, ADD COLUMN IF NOT EXISTS mi varchar, ADD COLUMN IF NOT EXISTS nationalinsplanid varchar, ADD COLUMN IF NOT EXISTS officenum varchar, ADD COLUMN IF NOT EXISTS otherid varchar, ADD COLUMN IF NOT EXISTS perm bytea, ADD COLUMN IF NOT EXISTS phone varchar, ADD COLUMN IF NOT EXISTS phoneext varchar, ADD COLUMN IF NOT EXISTS provclass smallint, ADD COLUMN IF NOT EXISTS provid varchar, ADD COLUMN IF NOT EXISTS provnum varchar, ADD COLUMN IF NOT EXISTS provtype smallint, ADD COLUMN IF NOT EXISTS rxprescribernum varchar, ADD COLUMN IF NOT EXISTS specialty smallint, ADD COLUMN IF NOT EXISTS ssn varchar, ADD COLUMN IF NOT EXISTS state varchar, ADD COLUMN IF NOT EXISTS stateid varchar, ADD COLUMN IF NOT EXISTS statementinfo smallint, ADD COLUMN IF NOT EXISTS street1 varchar, ADD COLUMN IF NOT EXISTS street2 varchar, ADD COLUMN IF NOT EXISTS title varchar, ADD COLUMN IF NOT EXISTS uniquerscid integer, ADD COLUMN IF NOT EXISTS zipcode varchar;
CREATE SEQUENCE IF NOT EXISTS admin.provider_view_uniquerscid_seq START 100000 OWNED BY admin.provider_view.uniquerscid; ALTER TABLE admin.provider_view ALTER COLUMN uniquerscid SET DEFAULT nextval('admin.provider_view_uniquerscid_seq');
-- ProvInsIdRecord
CREATE TABLE IF NOT EXISTS admin.provinsid ();
ALTER TABLE admin.provinsid ADD COLUMN IF NOT EXISTS automodifiedtimestamp timestamp, ADD COLUMN IF NOT EXISTS defid smallint, ADD COLUMN IF NOT EXISTS insid integer, ADD COLUMN IF NOT EXISTS provid varchar, ADD COLUMN IF NOT EXISTS providnum varchar, ADD COLUMN IF NOT EXISTS type smallint;
-- QuickLabelRecord
CREATE TABLE IF NOT EXISTS admin.quicklabel ();
ALTER TABLE admin.quicklabel ADD COLUMN IF NOT EXISTS automodifiedtimestamp timestamp, ADD COLUMN IF NOT EXISTS defaultlabel boolean, ADD COLUMN IF NOT EXISTS labelname varchar, ADD COLUMN IF NOT EXISTS labeltext varchar, ADD COLUMN IF NOT EXISTS numcopies smallint, ADD COLUMN IF NOT EXISTS previewheight smallint, ADD COLUMN IF NOT EXISTS previewwidth smallint, ADD COLUMN IF NOT EXISTS quicklabelid integer, ADD COLUMN IF NOT EXISTS showinlist boolean;
CREATE SEQUENCE IF NOT EXISTS admin.quicklabel_quicklabelid_seq START 100000 OWNED BY admin.quicklabel.quicklabelid; ALTER TABLE admin.quicklabel ALTER COLUMN quicklabelid SET DEFAULT nextval('admin.quicklabel_quicklabelid_seq');
-- RecallPendingRecord, RecallPendRec
CREATE TABLE IF NOT EXISTS admin.recallpending ();
ALTER TABLE admin.recallpending ADD COLUMN IF NOT EXISTS apptid integer, ADD COLUMN IF NOT EXISTS appttime smallint, ADD COLUMN IF NOT EXISTS automodifiedtimestamp timestamp, ADD COLUMN IF NOT EXISTS duedate timestamp, ADD COLUMN IF NOT EXISTS guarid integer, ADD COLUMN IF NOT EXISTS patid integer, ADD COLUMN IF NOT EXISTS priordate timestamp, ADD COLUMN IF NOT EXISTS provid varchar, ADD COLUMN IF NOT EXISTS provtype smallint, ADD COLUMN IF NOT EXISTS recallid smallint, ADD COLUMN IF NOT EXISTS setdate timestamp, ADD COLUMN IF NOT EXISTS status smallint;
-- RecallTypeRec, RecallTypeRecord
CREATE TABLE IF NOT EXISTS admin.recalltype ();
ALTER TABLE admin.recalltype ADD COLUMN IF NOT EXISTS appttime smallint, ADD COLUMN IF NOT EXISTS automodifiedtimestamp timestamp, ADD COLUMN IF NOT EXISTS color integer, ADD COLUMN IF NOT EXISTS descript varchar, ADD COLUMN IF NOT EXISTS flags smallint, ADD COLUMN IF NOT EXISTS name varchar, ADD COLUMN IF NOT EXISTS patid integer, ADD COLUMN IF NOT EXISTS provid varchar, ADD COLUMN IF NOT EXISTS provtype smallint, ADD COLUMN IF NOT EXISTS qty smallint, ADD COLUMN IF NOT EXISTS recallid smallint, ADD COLUMN IF NOT EXISTS status smallint, ADD COLUMN IF NOT EXISTS unit smallint;
-- ReferralActsRec, ReferralActsRecord
CREATE TABLE IF NOT EXISTS admin.refacts ();
ALTER TABLE admin.refacts ADD COLUMN IF NOT EXISTS automodifiedtimestamp timestamp, ADD COLUMN IF NOT EXISTS patid integer, ADD COLUMN IF NOT EXISTS refactdate timestamp, ADD COLUMN IF NOT EXISTS refactsid integer, ADD COLUMN IF NOT EXISTS refactstype smallint, ADD COLUMN IF NOT EXISTS refbytype smallint, ADD COLUMN IF NOT EXISTS refid integer;
CREATE SEQUENCE IF NOT EXISTS admin.refacts_refactsid_seq START 100000 OWNED BY admin.refacts.refactsid; ALTER TABLE admin.refacts ALTER COLUMN refactsid SET DEFAULT nextval('admin.refacts_refactsid_seq');
-- ReferralRec, ReferralRecord, TxReferralRecord
CREATE TABLE IF NOT EXISTS admin.referral ();
ALTER TABLE admin.referral ADD COLUMN IF NOT EXISTS addrid integer, ADD COLUMN IF NOT EXISTS automodifiedtimestamp timestamp, ADD COLUMN IF NOT EXISTS contactid varchar, ADD COLUMN IF NOT EXISTS email varchar, ADD COLUMN IF NOT EXISTS emailaddr2 varchar, ADD COLUMN IF NOT EXISTS fax varchar, ADD COLUMN IF NOT EXISTS firstname varchar, ADD COLUMN IF NOT EXISTS lastname varchar, ADD COLUMN IF NOT EXISTS mi varchar, ADD COLUMN IF NOT EXISTS nonpersonflag boolean, ADD COLUMN IF NOT EXISTS otherphone varchar, ADD COLUMN IF NOT EXISTS refid integer, ADD COLUMN IF NOT EXISTS reftype smallint, ADD COLUMN IF NOT EXISTS salutation varchar, ADD COLUMN IF NOT EXISTS sendemail boolean, ADD COLUMN IF NOT EXISTS specialtyid smallint, ADD COLUMN IF NOT EXISTS title varchar, ADD COLUMN IF NOT EXISTS useemail boolean;
CREATE SEQUENCE IF NOT EXISTS admin.referral_refid_seq START 100000 OWNED BY admin.referral.refid; ALTER TABLE admin.referral ALTER COLUMN refid SET DEFAULT nextval('admin.referral_refid_seq');
-- ReportApptRecord, ReportBasicRecord, ReportRouteSlipRecord
CREATE TABLE IF NOT EXISTS admin.reports ();
ALTER TABLE admin.reports ADD COLUMN IF NOT EXISTS automodifiedtimestamp timestamp, ADD COLUMN IF NOT EXISTS descript varchar, ADD COLUMN IF NOT EXISTS rptdata bytea, ADD COLUMN IF NOT EXISTS rptdate timestamp, ADD COLUMN IF NOT EXISTS rptid integer, ADD COLUMN IF NOT EXISTS rptname varchar, ADD COLUMN IF NOT EXISTS rptstatus smallint, ADD COLUMN IF NOT EXISTS rpttype smallint;
CREATE SEQUENCE IF NOT EXISTS admin.reports_rptid_seq START 100000 OWNED BY admin.reports.rptid; ALTER TABLE admin.reports ALTER COLUMN rptid SET DEFAULT nextval('admin.reports_rptid_seq');
-- ReqClaimAttach
CREATE TABLE IF NOT EXISTS admin.reqclaimattach ();
ALTER TABLE admin.reqclaimattach ADD COLUMN IF NOT EXISTS adacode varchar, ADD COLUMN IF NOT EXISTS automodifiedtimestamp timestamp, ADD COLUMN IF NOT EXISTS description varchar, ADD COLUMN IF NOT EXISTS iscustom boolean, ADD COLUMN IF NOT EXISTS ismedical boolean, ADD COLUMN IF NOT EXISTS payorid varchar, ADD COLUMN IF NOT EXISTS requirementid integer;
CREATE SEQUENCE IF NOT EXISTS admin.reqclaimattach_requirementid_seq START 100000 OWNED BY admin.reqclaimattach.requirementid; ALTER TABLE admin.reqclaimattach ALTER COLUMN requirementid SET DEFAULT nextval('admin.reqclaimattach_requirementid_seq');
-- PracticeRecord
CREATE TABLE IF NOT EXISTS admin.rsc ();
ALTER TABLE admin.rsc ADD COLUMN IF NOT EXISTS automodifiedtimestamp timestamp, ADD COLUMN IF NOT EXISTS city varchar, ADD COLUMN IF NOT EXISTS country varchar, ADD COLUMN IF NOT EXISTS depositslip varchar, ADD COLUMN IF NOT EXISTS drugid varchar, ADD COLUMN IF NOT EXISTS externalid varchar, ADD COLUMN IF NOT EXISTS id1 varchar, ADD COLUMN IF NOT EXISTS medicaid varchar, ADD COLUMN IF NOT EXISTS phone varchar, ADD COLUMN IF NOT EXISTS phoneext varchar, ADD COLUMN IF NOT EXISTS practicename varchar, ADD COLUMN IF NOT EXISTS rscclass smallint, ADD COLUMN IF NOT EXISTS rscid varchar, ADD COLUMN IF NOT EXISTS rsctype smallint, ADD COLUMN IF NOT EXISTS showssnflag integer, ADD COLUMN IF NOT EXISTS state varchar, ADD COLUMN IF NOT EXISTS statementinfo smallint, ADD COLUMN IF NOT EXISTS street1 varchar, ADD COLUMN IF NOT EXISTS street2 varchar, ADD COLUMN IF NOT EXISTS zipcode varchar;
-- RscUseRecord
CREATE TABLE IF NOT EXISTS admin.rscuse ();
ALTER TABLE admin.rscuse ADD COLUMN IF NOT EXISTS automodifiedtimestamp timestamp, ADD COLUMN IF NOT EXISTS rscdata bytea, ADD COLUMN IF NOT EXISTS rscdate timestamp, ADD COLUMN IF NOT EXISTS rscid varchar, ADD COLUMN IF NOT EXISTS rsctype smallint;
-- RecurringTaskRecord
CREATE TABLE IF NOT EXISTS admin.rtask ();
ALTER TABLE admin.rtask ADD COLUMN IF NOT EXISTS automodifiedtimestamp timestamp, ADD COLUMN IF NOT EXISTS consecutivefails smallint, ADD COLUMN IF NOT EXISTS description varchar, ADD COLUMN IF NOT EXISTS queueid integer, ADD COLUMN IF NOT EXISTS runonce boolean, ADD COLUMN IF NOT EXISTS settingsstring bytea, ADD COLUMN IF NOT EXISTS taskid integer, ADD COLUMN IF NOT EXISTS taskissuspended boolean, ADD COLUMN IF NOT EXISTS templateguid varchar;
CREATE SEQUENCE IF NOT EXISTS admin.rtask_taskid_seq START 100000 OWNED BY admin.rtask.taskid; ALTER TABLE admin.rtask ALTER COLUMN taskid SET DEFAULT nextval('admin.rtask_taskid_seq');
-- RecurringTaskQueueRecord
CREATE TABLE IF NOT EXISTS admin.rtaskqueue ();
ALTER TABLE admin.rtaskqueue ADD COLUMN IF NOT EXISTS automodifiedtimestamp timestamp, ADD COLUMN IF NOT EXISTS description varchar, ADD COLUMN IF NOT EXISTS displayindex double precision, ADD COLUMN IF NOT EXISTS nextrundate timestamp, ADD COLUMN IF NOT EXISTS queueid integer, ADD COLUMN IF NOT EXISTS rpatterndata varchar;
CREATE SEQUENCE IF NOT EXISTS admin.rtaskqueue_queueid_seq START 100000 OWNED BY admin.rtaskqueue.queueid; ALTER TABLE admin.rtaskqueue ALTER COLUMN queueid SET DEFAULT nextval('admin.rtaskqueue_queueid_seq');
-- RxRecord
CREATE TABLE IF NOT EXISTS admin.rxrec ();
ALTER TABLE admin.rxrec ADD COLUMN IF NOT EXISTS automodifiedtimestamp timestamp, ADD COLUMN IF NOT EXISTS createdate timestamp, ADD COLUMN IF NOT EXISTS descript varchar, ADD COLUMN IF NOT EXISTS dispense varchar, ADD COLUMN IF NOT EXISTS dispenseaswritten boolean, ADD COLUMN IF NOT EXISTS drugname varchar, ADD COLUMN IF NOT EXISTS isstandard boolean, ADD COLUMN IF NOT EXISTS istemplate boolean, ADD COLUMN IF NOT EXISTS notetext varchar, ADD COLUMN IF NOT EXISTS patid integer, ADD COLUMN IF NOT EXISTS provid varchar, ADD COLUMN IF NOT EXISTS refills integer, ADD COLUMN IF NOT EXISTS rxdate timestamp, ADD COLUMN IF NOT EXISTS rxguid varchar, ADD COLUMN IF NOT EXISTS rxid integer, ADD COLUMN IF NOT EXISTS sigtext varchar;
CREATE SEQUENCE IF NOT EXISTS admin.rxrec_rxid_seq START 100000 OWNED BY admin.rxrec.rxid; ALTER TABLE admin.rxrec ALTER COLUMN rxid SET DEFAULT nextval('admin.rxrec_rxid_seq');
-- SignatureRecord
CREATE TABLE IF NOT EXISTS admin.signature ();
ALTER TABLE admin.signature ADD COLUMN IF NOT EXISTS automodifiedtimestamp timestamp, ADD COLUMN IF NOT EXISTS datatype integer, ADD COLUMN IF NOT EXISTS height integer, ADD COLUMN IF NOT EXISTS name varchar, ADD COLUMN IF NOT EXISTS signaturedata bytea, ADD COLUMN IF NOT EXISTS signatureid integer, ADD COLUMN IF NOT EXISTS signdate timestamp, ADD COLUMN IF NOT EXISTS signtime integer, ADD COLUMN IF NOT EXISTS width integer;
CREATE SEQUENCE IF NOT EXISTS admin.signature_signatureid_seq START 100000 OWNED BY admin.signature.signatureid; ALTER TABLE admin.signature ALTER COLUMN signatureid SET DEFAULT nextval('admin.signature_signatureid_seq');
-- SignedConsentRecord
CREATE TABLE IF NOT EXISTS admin.signedconsent ();
ALTER TABLE admin.signedconsent ADD COLUMN IF NOT EXISTS automodifiedtimestamp timestamp, ADD COLUMN IF NOT EXISTS consentformid integer, ADD COLUMN IF NOT EXISTS consenttype integer, ADD COLUMN IF NOT EXISTS ownerobjectid integer, ADD COLUMN IF NOT EXISTS patsignatureid integer, ADD COLUMN IF NOT EXISTS patsignerrelationship varchar, ADD COLUMN IF NOT EXISTS praticesignatureid integer, ADD COLUMN IF NOT EXISTS signedconsentid integer;
CREATE SEQUENCE IF NOT EXISTS admin.signedconsent_signedconsentid_seq START 100000 OWNED BY admin.signedconsent.signedconsentid; ALTER TABLE admin.signedconsent ALTER COLUMN signedconsentid SET DEFAULT nextval('admin.signedconsent_signedconsentid_seq');
-- TimeClockAttachmentRecord
CREATE TABLE IF NOT EXISTS admin.tcattach ();
ALTER TABLE admin.tcattach ADD COLUMN IF NOT EXISTS attach2id varchar, ADD COLUMN IF NOT EXISTS automodifiedtimestamp timestamp, ADD COLUMN IF NOT EXISTS ptype1 smallint, ADD COLUMN IF NOT EXISTS ptype10 smallint, ADD COLUMN IF NOT EXISTS ptype11 smallint, ADD COLUMN IF NOT EXISTS ptype12 smallint, ADD COLUMN IF NOT EXISTS ptype13 smallint, ADD COLUMN IF NOT EXISTS ptype14 smallint, ADD COLUMN IF NOT EXISTS ptype15 smallint, ADD COLUMN IF NOT EXISTS ptype16 smallint, ADD COLUMN IF NOT EXISTS ptype2 smallint, ADD COLUMN IF NOT EXISTS ptype3 smallint, ADD COLUMN IF NOT EXISTS ptype4 smallint, ADD COLUMN IF NOT EXISTS ptype5 smallint, ADD COLUMN IF NOT EXISTS ptype6 smallint, ADD COLUMN IF NOT EXISTS ptype7 smallint, ADD COLUMN IF NOT EXISTS ptype8 smallint, ADD COLUMN IF NOT EXISTS ptype9 smallint, ADD COLUMN IF NOT EXISTS punchdate timestamp, ADD COLUMN IF NOT EXISTS time1 time, ADD COLUMN IF NOT EXISTS time10 time, ADD COLUMN IF NOT EXISTS time11 time, ADD COLUMN IF NOT EXISTS time12 time, ADD COLUMN IF NOT EXISTS time13 time, ADD COLUMN IF NOT EXISTS time14 time, ADD COLUMN IF NOT EXISTS time15 time, ADD COLUMN IF NOT EXISTS time16 time, ADD COLUMN IF NOT EXISTS time2 time, ADD COLUMN IF NOT EXISTS time3 time, ADD COLUMN IF NOT EXISTS time4 time, ADD COLUMN IF NOT EXISTS time5 time, ADD COLUMN IF NOT EXISTS time6 time, ADD COLUMN IF NOT EXISTS time7 time, ADD COLUMN IF NOT EXISTS time8 time, ADD COLUMN IF NOT EXISTS time9 time;
-- TimeClockSetupRecord
CREATE TABLE IF NOT EXISTS admin.tcsetup ();
ALTER TABLE admin.tcsetup ADD COLUMN IF NOT EXISTS attach2id varchar, ADD COLUMN IF NOT EXISTS automodifiedtimestamp timestamp, ADD COLUMN IF NOT EXISTS autopunchtimeout time, ADD COLUMN IF NOT EXISTS includeinreports boolean, ADD COLUMN IF NOT EXISTS issalaried boolean, ADD COLUMN IF NOT EXISTS overtimepayrate smallint, ADD COLUMN IF NOT EXISTS payrate numeric(14,4), ADD COLUMN IF NOT EXISTS workdayhours smallint, ADD COLUMN IF NOT EXISTS workweekhours smallint;
-- ThemeRecord
CREATE TABLE IF NOT EXISTS admin.theme ();
ALTER TABLE admin.theme ADD COLUMN IF NOT EXISTS automodifiedtimestamp timestamp, ADD COLUMN IF NOT EXISTS datastring varchar, ADD COLUMN IF NOT EXISTS stationid smallint, ADD COLUMN IF NOT EXISTS themeid integer, ADD COLUMN IF NOT EXISTS themekey varchar, ADD COLUMN IF NOT EXISTS themename varchar, ADD COLUMN IF NOT EXISTS themetype integer;
CREATE SEQUENCE IF NOT EXISTS admin.theme_themeid_seq START 100000 OWNED BY admin.theme.themeid; ALTER TABLE admin.theme ALTER COLUMN themeid SET DEFAULT nextval('admin.theme_themeid_seq');
-- ToothPlacementRecord
CREATE TABLE IF NOT EXISTS admin.toothplace ();
ALTER TABLE admin.toothplace ADD COLUMN IF NOT EXISTS automodifiedtimestamp timestamp, ADD COLUMN IF NOT EXISTS patid integer, ADD COLUMN IF NOT EXISTS positionx double precision, ADD COLUMN IF NOT EXISTS positiony double precision, ADD COLUMN IF NOT EXISTS positionz double precision, ADD COLUMN IF NOT EXISTS quadi double precision, ADD COLUMN IF NOT EXISTS quadj double precision, ADD COLUMN IF NOT EXISTS quadk double precision, ADD COLUMN IF NOT EXISTS quadu double precision, ADD COLUMN IF NOT EXISTS toothnum integer;
-- GoalsRecord, TotalsRecord
CREATE TABLE IF NOT EXISTS admin.totals ();
ALTER TABLE admin.totals ADD COLUMN IF NOT EXISTS _rec120 numeric(14,4), ADD COLUMN IF NOT EXISTS activepatcount integer, ADD COLUMN IF NOT EXISTS automodifiedtimestamp timestamp, ADD COLUMN IF NOT EXISTS begbalance numeric(14,4), ADD COLUMN IF NOT EXISTS begmon smallint, ADD COLUMN IF NOT EXISTS begyr smallint, ADD COLUMN IF NOT EXISTS chargesadj numeric(14,4), ADD COLUMN IF NOT EXISTS chargesadjytd numeric(14,4), ADD COLUMN IF NOT EXISTS chargesins numeric(14,4), ADD COLUMN IF NOT EXISTS chargesinsytd numeric(14,4), ADD COLUMN IF NOT EXISTS chargesspecialadjmtd numeric(14,4), ADD COLUMN IF NOT EXISTS chargesspecialadjytd numeric(14,4), ADD COLUMN IF NOT EXISTS chargesytd numeric(14,4), ADD COLUMN IF NOT EXISTS currentcreditbalance numeric(14,4), ADD COLUMN IF NOT EXISTS currentpaymentagreementbalance numeric(14,4), ADD COLUMN IF NOT EXISTS deletedpatcount integer, ADD COLUMN IF NOT EXISTS deletedpatcountytd integer, ADD COLUMN IF NOT EXISTS familycount integer, ADD COLUMN IF NOT EXISTS femalepatcount integer, ADD COLUMN IF NOT EXISTS financecharges numeric(14,4), ADD COLUMN IF NOT EXISTS financechargeytd numeric(14,4), ADD COLUMN IF NOT EXISTS insuredpatcount integer, ADD COLUMN IF NOT EXISTS latecharges numeric(14,4), ADD COLUMN IF NOT EXISTS latechargesmtd numeric(14,4), ADD COLUMN IF NOT EXISTS latechargesytd numeric(14,4), ADD COLUMN IF NOT EXISTS malepatcount integer, ADD COLUMN IF NOT EXISTS missedpaymentcount integer, ADD COLUMN IF NOT EXISTS missedpaymentcountytd integer, ADD COLUMN IF NOT EXISTS mon smallint, ADD COLUMN IF NOT EXISTS newpatcount integer, ADD COLUMN IF NOT EXISTS newpatcountytd integer, ADD COLUMN IF NOT EXISTS othergenderpatcount integer, ADD COLUMN IF NOT EXISTS over65patcount integer, ADD COLUMN IF NOT EXISTS payments numeric(14,4), ADD COLUMN IF NOT EXISTS paymentsadj numeric(14,4), ADD COLUMN IF NOT EXISTS paymentsadjytd numeric(14,4), ADD COLUMN IF NOT EXISTS paymentsins numeric(14,4), ADD COLUMN IF NOT EXISTS paymentsinsytd numeric(14,4), ADD COLUMN IF NOT EXISTS paymentsspecialadjmtd numeric(14,4), ADD COLUMN IF NOT EXISTS paymentsspecialadjytd numeric(14,4), ADD COLUMN IF NOT EXISTS paymentsytd numeric(14,4), ADD COLUMN IF NOT EXISTS payplan numeric(14,4), ADD COLUMN IF NOT EXISTS provid varchar, ADD COLUMN IF NOT EXISTS rec0 numeric(14,4), ADD COLUMN IF NOT EXISTS rec30 numeric(14,4), ADD COLUMN IF NOT EXISTS rec60 numeric(14,4), ADD COLUMN IF NOT EXISTS rec90 numeric(14,4), ADD COLUMN IF NOT EXISTS referredpatcount integer, ADD COLUMN IF NOT EXISTS referredpatcountytd integer, ADD COLUMN IF NOT EXISTS totalcharges numeric(14,4), ADD COLUMN IF NOT EXISTS totalpatcount integer, ADD COLUMN IF NOT EXISTS totalstype smallint, ADD COLUMN IF NOT EXISTS under12patcount integer, ADD COLUMN IF NOT EXISTS yr smallint, ADD COLUMN IF NOT EXISTS yrbegbalance numeric(14,4);
-- TxCaseRecord
CREATE TABLE IF NOT EXISTS admin.txcase ();
ALTER TABLE admin.txcase ADD COLUMN IF NOT EXISTS automodifiedtimestamp timestamp, ADD COLUMN IF NOT EXISTS createdate timestamp, ADD COLUMN IF NOT EXISTS descript varchar, ADD COLUMN IF NOT EXISTS financedescriptid smallint, ADD COLUMN IF NOT EXISTS financeexpdate timestamp, ADD COLUMN IF NOT EXISTS isdefault boolean, ADD COLUMN IF NOT EXISTS patid integer, ADD COLUMN IF NOT EXISTS priority smallint, ADD COLUMN IF NOT EXISTS status smallint, ADD COLUMN IF NOT EXISTS txcaseid integer, ADD COLUMN IF NOT EXISTS txcaseindex smallint;
CREATE SEQUENCE IF NOT EXISTS admin.txcase_txcaseid_seq START 100000 OWNED BY admin.txcase.txcaseid; ALTER TABLE admin.txcase ALTER COLUMN txcaseid SET DEFAULT nextval('admin.txcase_txcaseid_seq');
-- TxCaseCaseLinkRecord
CREATE TABLE IF NOT EXISTS admin.txcasecase ();
ALTER TABLE admin.txcasecase ADD COLUMN IF NOT EXISTS automodifiedtimestamp timestamp, ADD COLUMN IF NOT EXISTS caselinkid integer, ADD COLUMN IF NOT EXISTS color integer, ADD COLUMN IF NOT EXISTS recommendedid integer, ADD COLUMN IF NOT EXISTS txcaseid1 integer, ADD COLUMN IF NOT EXISTS txcaseid2 integer, ADD COLUMN IF NOT EXISTS txcaseid3 integer, ADD COLUMN IF NOT EXISTS txcaseid4 integer;
CREATE SEQUENCE IF NOT EXISTS admin.txcasecase_caselinkid_seq START 100000 OWNED BY admin.txcasecase.caselinkid; ALTER TABLE admin.txcasecase ALTER COLUMN caselinkid SET DEFAULT nextval('admin.txcasecase_caselinkid_seq');
-- TxCaseStatusRecord
CREATE TABLE IF NOT EXISTS admin.txcasestatus ();
ALTER TABLE admin.txcasestatus ADD COLUMN IF NOT EXISTS automodifiedtimestamp timestamp, ADD COLUMN IF NOT EXISTS caseid integer, ADD COLUMN IF NOT EXISTS casestatusid integer, ADD COLUMN IF NOT EXISTS comment varchar, ADD COLUMN IF NOT EXISTS modifieddate timestamp, ADD COLUMN IF NOT EXISTS status smallint;
CREATE SEQUENCE IF NOT EXISTS admin.txcasestatus_casestatusid_seq START 100000 OWNED BY admin.txcasestatus.casestatusid; ALTER TABLE admin.txcasestatus ALTER COLUMN casestatusid SET DEFAULT nextval('admin.txcasestatus_casestatusid_seq');
-- v_Address
CREATE TABLE IF NOT EXISTS admin.v_address ();
ALTER TABLE admin.v_address ADD COLUMN IF NOT EXISTS address_addrid integer, ADD COLUMN IF NOT EXISTS address_automodifiedtimestamp timestamp, ADD COLUMN IF NOT EXISTS address_city varchar, ADD COLUMN IF NOT EXISTS address_country varchar, ADD COLUMN IF NOT EXISTS address_phone varchar, ADD COLUMN IF NOT EXISTS address_phoneext varchar, ADD COLUMN IF NOT EXISTS address_ptrcount smallint, ADD COLUMN IF NOT EXISTS address_state varchar, ADD COLUMN IF NOT EXISTS address_street1 varchar, ADD COLUMN IF NOT EXISTS address_street2 varchar, ADD COLUMN IF NOT EXISTS address_zipcode varchar, ADD COLUMN IF NOT EXISTS automodifiedtimestamp timestamp;
-- v_DEF_AdjustmentTypes
CREATE TABLE IF NOT EXISTS admin.v_adjustment_types ();
ALTER TABLE admin.v_adjustment_types ADD COLUMN IF NOT EXISTS def_id smallint, ADD COLUMN IF NOT EXISTS descript varchar, ADD COLUMN IF NOT EXISTS modified_time_stamp timestamp;
-- AllocateCreditBalanceRecord
CREATE TABLE IF NOT EXISTS admin.v_allocatecreditbalance ();
ALTER TABLE admin.v_allocatecreditbalance ADD COLUMN IF NOT EXISTS amount numeric(14,4), ADD COLUMN IF NOT EXISTS chart_num varchar, ADD COLUMN IF NOT EXISTS chart_status smallint, ADD COLUMN IF NOT EXISTS first_name varchar, ADD COLUMN IF NOT EXISTS guar_id integer, ADD COLUMN IF NOT EXISTS last_name varchar, ADD COLUMN IF NOT EXISTS patient_id integer, ADD COLUMN IF NOT EXISTS patient_status smallint, ADD COLUMN IF NOT EXISTS preferred_name varchar, ADD COLUMN IF NOT EXISTS proc_id integer, ADD COLUMN IF NOT EXISTS proclog_class smallint, ADD COLUMN IF NOT EXISTS proclog_order integer, ADD COLUMN IF NOT EXISTS provider_id varchar, ADD COLUMN IF NOT EXISTS provider_status boolean;
-- v_DEF_ApptChecklist
CREATE TABLE IF NOT EXISTS admin.v_appointment_checklist ();
ALTER TABLE admin.v_appointment_checklist ADD COLUMN IF NOT EXISTS def_id smallint, ADD COLUMN IF NOT EXISTS descript varchar, ADD COLUMN IF NOT EXISTS modified_time_stamp timestamp;
-- v_DEF_ApptTypes
CREATE TABLE IF NOT EXISTS admin.v_appointment_types ();
ALTER TABLE admin.v_appointment_types ADD COLUMN IF NOT EXISTS def_id smallint, ADD COLUMN IF NOT EXISTS descript varchar, ADD COLUMN IF NOT EXISTS modified_time_stamp timestamp;
-- v_Appointment
CREATE TABLE IF NOT EXISTS admin.v_appt ();
ALTER TABLE admin.v_appt ADD COLUMN IF NOT EXISTS addtnl_provider_id varchar, ADD COLUMN IF NOT EXISTS amount numeric(14,4), ADD COLUMN IF NOT EXISTS amountset boolean, ADD COLUMN IF NOT EXISTS appointment_date timestamp, ADD COLUMN IF NOT EXISTS appointment_id integer, ADD COLUMN IF NOT EXISTS appt_flag smallint, ADD COLUMN IF NOT EXISTS auto_update_cc boolean, ADD COLUMN IF NOT EXISTS broken boolean, ADD COLUMN IF NOT EXISTS broken_date timestamp, ADD COLUMN IF NOT EXISTS codeid1 integer, ADD COLUMN IF NOT EXISTS codeid10 integer, ADD COLUMN IF NOT EXISTS codeid11 integer, ADD COLUMN IF NOT EXISTS codeid12 integer, ADD COLUMN IF NOT EXISTS codeid13 integer, ADD COLUMN IF NOT EXISTS codeid14 integer, ADD COLUMN IF NOT EXISTS codeid15 integer, ADD COLUMN IF NOT EXISTS codeid16 integer, ADD COLUMN IF NOT EXISTS codeid17 integer, ADD COLUMN IF NOT EXISTS codeid18 integer, ADD COLUMN IF NOT EXISTS codeid19 integer, ADD COLUMN IF NOT EXISTS codeid2 integer, ADD COLUMN IF NOT EXISTS codeid20 integer, ADD COLUMN IF NOT EXISTS codeid3 integer, ADD COLUMN IF NOT EXISTS codeid4 integer, ADD COLUMN IF NOT EXISTS codeid5 integer, ADD COLUMN IF NOT EXISTS codeid6 integer, ADD COLUMN IF NOT EXISTS codeid7 integer, ADD COLUMN IF NOT EXISTS codeid8 integer, ADD COLUMN IF NOT EXISTS codeid9 integer, ADD COLUMN IF NOT EXISTS codetype1 integer, ADD COLUMN IF NOT EXISTS codetype10 integer, ADD COLUMN IF NOT EXISTS codetype11 integer, ADD COLUMN IF NOT EXISTS codetype12 integer, ADD COLUMN IF NOT EXISTS codetype13 integer, ADD COLUMN IF NOT EXISTS codetype14 integer, ADD COLUMN IF NOT EXISTS codetype15 integer, ADD COLUMN IF NOT EXISTS codetype16 integer, ADD COLUMN IF NOT EXISTS codetype17 integer, ADD COLUMN IF NOT EXISTS codetype18 integer, ADD COLUMN IF NOT EXISTS codetype19 integer, ADD COLUMN IF NOT EXISTS codetype2 integer, ADD COLUMN IF NOT EXISTS codetype20 integer, ADD COLUMN IF NOT EXISTS codetype3 integer, ADD COLUMN IF NOT EXISTS codetype4 integer, ADD COLUMN IF NOT EXISTS codetype5 integer, ADD COLUMN IF NOT EXISTS codetype6 integer, ADD COLUMN IF NOT EXISTS codetype7 integer, ADD COLUMN IF NOT EXISTS codetype8 integer, ADD COLUMN IF NOT EXISTS codetype9 integer, ADD COLUMN IF NOT EXISTS create_date timestamp, ADD COLUMN IF NOT EXISTS created_by_user varchar, ADD COLUMN IF NOT EXISTS followup smallint, ADD COLUMN IF NOT EXISTS lab_case_appt boolean, ADD COLUMN IF NOT EXISTS length smallint, ADD COLUMN IF NOT EXISTS modified_date timestamp, ADD COLUMN IF NOT EXISTS modified_time_stamp timestamp, ADD COLUMN IF NOT EXISTS newpatient_addressid integer, ADD COLUMN IF NOT EXISTS onpinboard boolean, ADD COLUMN IF NOT EXISTS operatory_id varchar, ADD COLUMN IF NOT EXISTS origin_date timestamp, ADD COLUMN IF NOT EXISTS origin_start_hour smallint, ADD COLUMN IF NOT EXISTS origin_start_minute smallint, ADD COLUMN IF NOT EXISTS patient_guid varchar, ADD COLUMN IF NOT EXISTS patient_id integer, ADD COLUMN IF NOT EXISTS patient_name varchar, ADD COLUMN IF NOT EXISTS patient_phone varchar, ADD COLUMN IF NOT EXISTS production_type smallint, ADD COLUMN IF NOT EXISTS provider_id varchar, ADD COLUMN IF NOT EXISTS reason varchar, ADD COLUMN IF NOT EXISTS ref_by_type smallint, ADD COLUMN IF NOT EXISTS ref_id integer, ADD COLUMN IF NOT EXISTS staff_id varchar, ADD COLUMN IF NOT EXISTS start_hour smallint, ADD COLUMN IF NOT EXISTS start_minute smallint, ADD COLUMN IF NOT EXISTS status_id smallint, ADD COLUMN IF NOT EXISTS time_pattern varchar;
CREATE SEQUENCE IF NOT EXISTS admin.v_appt_appointment_id_seq START 100000 OWNED BY admin.v_appt.appointment_id; ALTER TABLE admin.v_appt ALTER COLUMN appointment_id SET DEFAULT nextval('admin.v_appt_appointment_id_seq');
-- v_ScheduleEvent
CREATE TABLE IF NOT EXISTS admin.v_appt_book_events ();
ALTER TABLE admin.v_appt_book_events ADD COLUMN IF NOT EXISTS center_descript_flag smallint, ADD COLUMN IF NOT EXISTS close_op_flag smallint, ADD COLUMN IF NOT EXISTS color integer, ADD COLUMN IF NOT EXISTS descript varchar, ADD COLUMN IF NOT EXISTS end_time integer, ADD COLUMN IF NOT EXISTS event_date timestamp, ADD COLUMN IF NOT EXISTS event_id integer, ADD COLUMN IF NOT EXISTS event_series_id integer, ADD COLUMN IF NOT EXISTS modified_time_stamp timestamp, ADD COLUMN IF NOT EXISTS note varchar, ADD COLUMN IF NOT EXISTS operatory_id varchar, ADD COLUMN IF NOT EXISTS orig_event_date timestamp, ADD COLUMN IF NOT EXISTS pinboard smallint, ADD COLUMN IF NOT EXISTS start_time integer;
CREATE SEQUENCE IF NOT EXISTS admin.v_appt_book_events_event_id_seq START 100000 OWNED BY admin.v_appt_book_events.event_id; ALTER TABLE admin.v_appt_book_events ALTER COLUMN event_id SET DEFAULT nextval('admin.v_appt_book_events_event_id_seq');
-- v_DEF_ApptStatus
CREATE TABLE IF NOT EXISTS admin.v_appt_status_codes ();
ALTER TABLE admin.v_appt_status_codes ADD COLUMN IF NOT EXISTS defid smallint, ADD COLUMN IF NOT EXISTS descript varchar;
-- ApptListViewRecord
CREATE TABLE IF NOT EXISTS admin.v_apptlist ();
ALTER TABLE admin.v_apptlist ADD COLUMN IF NOT EXISTS addlprov varchar, ADD COLUMN IF NOT EXISTS amt numeric(14,4), ADD COLUMN IF NOT EXISTS apptdate timestamp, ADD COLUMN IF NOT EXISTS apptid integer, ADD COLUMN IF NOT EXISTS apptlen smallint, ADD COLUMN IF NOT EXISTS apptreason varchar, ADD COLUMN IF NOT EXISTS apptschdate timestamp, ADD COLUMN IF NOT EXISTS billingtype smallint, ADD COLUMN IF NOT EXISTS birthdate timestamp, ADD COLUMN IF NOT EXISTS brokendate timestamp, ADD COLUMN IF NOT EXISTS chartnum varchar, ADD COLUMN IF NOT EXISTS createdate timestamp, ADD COLUMN IF NOT EXISTS createdbyuserid varchar, ADD COLUMN IF NOT EXISTS eligexpdate timestamp, ADD COLUMN IF NOT EXISTS eligibility smallint, ADD COLUMN IF NOT EXISTS email varchar, ADD COLUMN IF NOT EXISTS emailaddr varchar, ADD COLUMN IF NOT EXISTS firstname varchar, ADD COLUMN IF NOT EXISTS gender varchar, ADD COLUMN IF NOT EXISTS groupname varchar, ADD COLUMN IF NOT EXISTS guarfirst varchar, ADD COLUMN IF NOT EXISTS guarid integer, ADD COLUMN IF NOT EXISTS guarlast varchar, ADD COLUMN IF NOT EXISTS haslabcase boolean, ADD COLUMN IF NOT EXISTS hasmedalert boolean, ADD COLUMN IF NOT EXISTS hasphoneprivacy boolean, ADD COLUMN IF NOT EXISTS hasrecall boolean, ADD COLUMN IF NOT EXISTS homephone varchar, ADD COLUMN IF NOT EXISTS insconame varchar, ADD COLUMN IF NOT EXISTS isbroken boolean, ADD COLUMN IF NOT EXISTS isnewpatient boolean, ADD COLUMN IF NOT EXISTS lastname varchar, ADD COLUMN IF NOT EXISTS mi varchar, ADD COLUMN IF NOT EXISTS mobilephone varchar, ADD COLUMN IF NOT EXISTS newpataddrid integer, ADD COLUMN IF NOT EXISTS onpinboard boolean, ADD COLUMN IF NOT EXISTS opid varchar, ADD COLUMN IF NOT EXISTS otherphone varchar, ADD COLUMN IF NOT EXISTS patid integer, ADD COLUMN IF NOT EXISTS patname varchar, ADD COLUMN IF NOT EXISTS phone varchar, ADD COLUMN IF NOT EXISTS prefname varchar, ADD COLUMN IF NOT EXISTS provid varchar, ADD COLUMN IF NOT EXISTS reffname varchar, ADD COLUMN IF NOT EXISTS reflname varchar, ADD COLUMN IF NOT EXISTS schedule smallint, ADD COLUMN IF NOT EXISTS ssn varchar, ADD COLUMN IF NOT EXISTS staffid varchar, ADD COLUMN IF NOT EXISTS status varchar, ADD COLUMN IF NOT EXISTS statusid integer, ADD COLUMN IF NOT EXISTS timehr smallint, ADD COLUMN IF NOT EXISTS timemin smallint, ADD COLUMN IF NOT EXISTS workphone varchar;
CREATE SEQUENCE IF NOT EXISTS admin.v_apptlist_apptid_seq START 100000 OWNED BY admin.v_apptlist.apptid; ALTER TABLE admin.v_apptlist ALTER COLUMN apptid SET DEFAULT nextval('admin.v_apptlist_apptid_seq');
-- v_BatchClaim
CREATE TABLE IF NOT EXISTS admin.v_batchclaims ();
ALTER TABLE admin.v_batchclaims ADD COLUMN IF NOT EXISTS address_addrid integer, ADD COLUMN IF NOT EXISTS address_city varchar, ADD COLUMN IF NOT EXISTS address_phone varchar, ADD COLUMN IF NOT EXISTS address_state varchar, ADD COLUMN IF NOT EXISTS address_street1 varchar, ADD COLUMN IF NOT EXISTS address_street2 varchar, ADD COLUMN IF NOT EXISTS address_zipcode varchar, ADD COLUMN IF NOT EXISTS claim_claimid integer, ADD COLUMN IF NOT EXISTS claim_claiminfid integer, ADD COLUMN IF NOT EXISTS claim_dateofclaim timestamp, ADD COLUMN IF NOT EXISTS claim_empid integer, ADD COLUMN IF NOT EXISTS claim_guid varchar, ADD COLUMN IF NOT EXISTS claim_idnum varchar, ADD COLUMN IF NOT EXISTS claim_insid integer, ADD COLUMN IF NOT EXISTS claim_inspartyid integer, ADD COLUMN IF NOT EXISTS claim_patid integer, ADD COLUMN IF NOT EXISTS claim_payrscid varchar, ADD COLUMN IF NOT EXISTS claim_provid varchar, ADD COLUMN IF NOT EXISTS claim_renderprovid varchar, ADD COLUMN IF NOT EXISTS claim_secempid integer, ADD COLUMN IF NOT EXISTS claim_secidnum varchar, ADD COLUMN IF NOT EXISTS claim_secinsid integer, ADD COLUMN IF NOT EXISTS claim_secinspartyid integer, ADD COLUMN IF NOT EXISTS claim_secinsuredid integer, ADD COLUMN IF NOT EXISTS claim_secsignonfileflg smallint, ADD COLUMN IF NOT EXISTS claim_type smallint, ADD COLUMN IF NOT EXISTS ins_type smallint, ADD COLUMN IF NOT EXISTS patient_addrid integer, ADD COLUMN IF NOT EXISTS patient_birthdate timestamp, ADD COLUMN IF NOT EXISTS patient_fampos smallint, ADD COLUMN IF NOT EXISTS patient_firstname varchar, ADD COLUMN IF NOT EXISTS patient_gender smallint, ADD COLUMN IF NOT EXISTS patient_lastname varchar, ADD COLUMN IF NOT EXISTS patient_mi varchar, ADD COLUMN IF NOT EXISTS patient_patid integer, ADD COLUMN IF NOT EXISTS patient_priminsrel smallint, ADD COLUMN IF NOT EXISTS patient_priminsuredid integer, ADD COLUMN IF NOT EXISTS patient_secinsrel smallint, ADD COLUMN IF NOT EXISTS patient_ssn varchar, ADD COLUMN IF NOT EXISTS patient_status smallint, ADD COLUMN IF NOT EXISTS patient_student_status smallint, ADD COLUMN IF NOT EXISTS sent_status_flag smallint;
-- v_DEF_BillingTypes
CREATE TABLE IF NOT EXISTS admin.v_billing_types ();
ALTER TABLE admin.v_billing_types ADD COLUMN IF NOT EXISTS def_id smallint, ADD COLUMN IF NOT EXISTS descript varchar, ADD COLUMN IF NOT EXISTS modified_time_stamp timestamp;
-- v_ClaimBillingRenderInfo
CREATE TABLE IF NOT EXISTS admin.v_claimbillingrenderinfo ();
ALTER TABLE admin.v_claimbillingrenderinfo ADD COLUMN IF NOT EXISTS billing_addtl_provider_id varchar, ADD COLUMN IF NOT EXISTS billing_provider_city varchar, ADD COLUMN IF NOT EXISTS billing_provider_firstname varchar, ADD COLUMN IF NOT EXISTS billing_provider_id varchar, ADD COLUMN IF NOT EXISTS billing_provider_lastname varchar, ADD COLUMN IF NOT EXISTS billing_provider_license varchar, ADD COLUMN IF NOT EXISTS billing_provider_mi varchar, ADD COLUMN IF NOT EXISTS billing_provider_npi varchar, ADD COLUMN IF NOT EXISTS billing_provider_phone varchar, ADD COLUMN IF NOT EXISTS billing_provider_state varchar, ADD COLUMN IF NOT EXISTS billing_provider_street1 varchar, ADD COLUMN IF NOT EXISTS billing_provider_street2 varchar, ADD COLUMN IF NOT EXISTS billing_provider_tin varchar, ADD COLUMN IF NOT EXISTS billing_provider_zipcode varchar, ADD COLUMN IF NOT EXISTS claim_guid varchar, ADD COLUMN IF NOT EXISTS claim_id integer, ADD COLUMN IF NOT EXISTS rendering_addtl_provider_id varchar, ADD COLUMN IF NOT EXISTS rendering_provider_city varchar, ADD COLUMN IF NOT EXISTS rendering_provider_firstname varchar, ADD COLUMN IF NOT EXISTS rendering_provider_id varchar, ADD COLUMN IF NOT EXISTS rendering_provider_lastname varchar, ADD COLUMN IF NOT EXISTS rendering_provider_license varchar, ADD COLUMN IF NOT EXISTS rendering_provider_mi varchar, ADD COLUMN IF NOT EXISTS rendering_provider_npi varchar, ADD COLUMN IF NOT EXISTS rendering_provider_phone varchar, ADD COLUMN IF NOT EXISTS rendering_provider_state varchar, ADD COLUMN IF NOT EXISTS rendering_provider_street1 varchar, ADD COLUMN IF NOT EXISTS rendering_provider_street2 varchar, ADD COLUMN IF NOT EXISTS rendering_provider_zipcode varchar, ADD COLUMN IF NOT EXISTS rendering_specialty_code smallint;
-- DORVEFEN_ClaimInsCarrier
CREATE TABLE IF NOT EXISTS admin.v_claiminscarrierinfo ();
ALTER TABLE admin.v_claiminscarrierinfo ADD COLUMN IF NOT EXISTS claim_claimid integer, ADD COLUMN IF NOT EXISTS claim_empid integer, ADD COLUMN IF NOT EXISTS claim_idnum varchar, ADD COLUMN IF NOT EXISTS claim_insid integer, ADD COLUMN IF NOT EXISTS claim_inspartyid integer, ADD COLUMN IF NOT EXISTS claim_insuredid integer, ADD COLUMN IF NOT EXISTS claim_sigonfile smallint, ADD COLUMN IF NOT EXISTS employer_city varchar, ADD COLUMN IF NOT EXISTS employer_empid integer, ADD COLUMN IF NOT EXISTS employer_name varchar, ADD COLUMN IF NOT EXISTS employer_phone varchar, ADD COLUMN IF NOT EXISTS employer_state varchar, ADD COLUMN IF NOT EXISTS employer_street1 varchar, ADD COLUMN IF NOT EXISTS employer_street2 varchar, ADD COLUMN IF NOT EXISTS employer_zipcode varchar, ADD COLUMN IF NOT EXISTS inscarrier_city varchar, ADD COLUMN IF NOT EXISTS inscarrier_groupname varchar, ADD COLUMN IF NOT EXISTS inscarrier_groupnum varchar, ADD COLUMN IF NOT EXISTS inscarrier_insconame varchar, ADD COLUMN IF NOT EXISTS inscarrier_insid integer, ADD COLUMN IF NOT EXISTS inscarrier_payerid varchar, ADD COLUMN IF NOT EXISTS inscarrier_phone varchar, ADD COLUMN IF NOT EXISTS inscarrier_phoneext varchar, ADD COLUMN IF NOT EXISTS inscarrier_state varchar, ADD COLUMN IF NOT EXISTS inscarrier_street1 varchar, ADD COLUMN IF NOT EXISTS inscarrier_street2 varchar, ADD COLUMN IF NOT EXISTS inscarrier_zipcode varchar;
-- v_ClaimOtherCoverageInfo
CREATE TABLE IF NOT EXISTS admin.v_claimothercoverageinfo ();
ALTER TABLE admin.v_claimothercoverageinfo ADD COLUMN IF NOT EXISTS claim_guid varchar, ADD COLUMN IF NOT EXISTS claim_id integer, ADD COLUMN IF NOT EXISTS other_ins_city varchar, ADD COLUMN IF NOT EXISTS other_ins_groupnum varchar, ADD COLUMN IF NOT EXISTS other_ins_state varchar, ADD COLUMN IF NOT EXISTS other_ins_street1 varchar, ADD COLUMN IF NOT EXISTS other_ins_street2 varchar, ADD COLUMN IF NOT EXISTS other_ins_zipcode varchar, ADD COLUMN IF NOT EXISTS other_subscriber_birthdate timestamp, ADD COLUMN IF NOT EXISTS other_subscriber_firstname varchar, ADD COLUMN IF NOT EXISTS other_subscriber_gender smallint, ADD COLUMN IF NOT EXISTS other_subscriber_lastname varchar, ADD COLUMN IF NOT EXISTS other_subscriber_mi varchar;
-- v_ClaimProcedureInfo
CREATE TABLE IF NOT EXISTS admin.v_claimprocedureinfo ();
ALTER TABLE admin.v_claimprocedureinfo ADD COLUMN IF NOT EXISTS claim_guid varchar, ADD COLUMN IF NOT EXISTS claim_id integer, ADD COLUMN IF NOT EXISTS claim_remarks varchar, ADD COLUMN IF NOT EXISTS fullproclog_amt numeric(14,4), ADD COLUMN IF NOT EXISTS fullproclog_chartstatus smallint, ADD COLUMN IF NOT EXISTS fullproclog_claimid integer, ADD COLUMN IF NOT EXISTS fullproclog_createdate timestamp, ADD COLUMN IF NOT EXISTS fullproclog_patid integer, ADD COLUMN IF NOT EXISTS fullproclog_preauthid integer, ADD COLUMN IF NOT EXISTS fullproclog_proccodeid integer, ADD COLUMN IF NOT EXISTS fullproclog_procdate timestamp, ADD COLUMN IF NOT EXISTS fullproclog_proclogclass smallint, ADD COLUMN IF NOT EXISTS fullproclog_proclogorder smallint, ADD COLUMN IF NOT EXISTS fullproclog_provid varchar, ADD COLUMN IF NOT EXISTS fullproclog_surf5 boolean, ADD COLUMN IF NOT EXISTS fullproclog_surfacestring bytea, ADD COLUMN IF NOT EXISTS fullproclog_surfd boolean, ADD COLUMN IF NOT EXISTS fullproclog_surff boolean, ADD COLUMN IF NOT EXISTS fullproclog_surfl boolean, ADD COLUMN IF NOT EXISTS fullproclog_surfm smallint, ADD COLUMN IF NOT EXISTS fullproclog_surfo boolean, ADD COLUMN IF NOT EXISTS fullproclog_toothrangeend smallint, ADD COLUMN IF NOT EXISTS fullproclog_toothrangestart smallint, ADD COLUMN IF NOT EXISTS number_of_models smallint, ADD COLUMN IF NOT EXISTS number_of_oral_images smallint, ADD COLUMN IF NOT EXISTS number_of_radiographs smallint, ADD COLUMN IF NOT EXISTS ortho smallint, ADD COLUMN IF NOT EXISTS ortho_date timestamp, ADD COLUMN IF NOT EXISTS ortho_months_remaining smallint, ADD COLUMN IF NOT EXISTS other_payment_amount numeric(14,4), ADD COLUMN IF NOT EXISTS other_place_of_treatment varchar, ADD COLUMN IF NOT EXISTS place_of_treatment smallint, ADD COLUMN IF NOT EXISTS predetermination_number varchar, ADD COLUMN IF NOT EXISTS prior_placement_date varchar, ADD COLUMN IF NOT EXISTS proccode_adacode varchar, ADD COLUMN IF NOT EXISTS proccode_descript varchar, ADD COLUMN IF NOT EXISTS proccode_procodeid integer, ADD COLUMN IF NOT EXISTS prosthesis_replacement smallint, ADD COLUMN IF NOT EXISTS sec_predetermination_number varchar;
-- v_Claim
CREATE TABLE IF NOT EXISTS admin.v_claims ();
ALTER TABLE admin.v_claims ADD COLUMN IF NOT EXISTS address_addrid integer, ADD COLUMN IF NOT EXISTS address_city varchar, ADD COLUMN IF NOT EXISTS address_phone varchar, ADD COLUMN IF NOT EXISTS address_state varchar, ADD COLUMN IF NOT EXISTS address_street1 varchar, ADD COLUMN IF NOT EXISTS address_street2 varchar, ADD COLUMN IF NOT EXISTS address_zipcode varchar, ADD COLUMN IF NOT EXISTS claim_claimid integer, ADD COLUMN IF NOT EXISTS claim_claiminfid integer, ADD COLUMN IF NOT EXISTS claim_date timestamp, ADD COLUMN IF NOT EXISTS claim_dateofclaim timestamp, ADD COLUMN IF NOT EXISTS claim_empid integer, ADD COLUMN IF NOT EXISTS claim_guid varchar, ADD COLUMN IF NOT EXISTS claim_idnum varchar, ADD COLUMN IF NOT EXISTS claim_insiid integer, ADD COLUMN IF NOT EXISTS claim_inspartyid integer, ADD COLUMN IF NOT EXISTS claim_patid integer, ADD COLUMN IF NOT EXISTS claim_payrscid varchar, ADD COLUMN IF NOT EXISTS claim_provid varchar, ADD COLUMN IF NOT EXISTS claim_renderprovid varchar, ADD COLUMN IF NOT EXISTS claim_secempid integer, ADD COLUMN IF NOT EXISTS claim_secidnum varchar, ADD COLUMN IF NOT EXISTS claim_secinsid integer, ADD COLUMN IF NOT EXISTS claim_secinspartyid integer, ADD COLUMN IF NOT EXISTS claim_secinsuredid integer, ADD COLUMN IF NOT EXISTS claim_secsignonfileflg smallint, ADD COLUMN IF NOT EXISTS patient_addrid integer, ADD COLUMN IF NOT EXISTS patient_birthdate timestamp, ADD COLUMN IF NOT EXISTS patient_fampos smallint, ADD COLUMN IF NOT EXISTS patient_firstname varchar, ADD COLUMN IF NOT EXISTS patient_gender smallint, ADD COLUMN IF NOT EXISTS patient_lastname varchar, ADD COLUMN IF NOT EXISTS patient_mi varchar, ADD COLUMN IF NOT EXISTS patient_patid integer, ADD COLUMN IF NOT EXISTS patient_priminsrel smallint, ADD COLUMN IF NOT EXISTS patient_priminsuredid integer, ADD COLUMN IF NOT EXISTS patient_secinsrel smallint, ADD COLUMN IF NOT EXISTS patient_ssn varchar, ADD COLUMN IF NOT EXISTS patient_status smallint;
-- v_ClaimSubscriberInfo
CREATE TABLE IF NOT EXISTS admin.v_claimsubscriberinfo ();
ALTER TABLE admin.v_claimsubscriberinfo ADD COLUMN IF NOT EXISTS claim_guid varchar, ADD COLUMN IF NOT EXISTS claim_id integer, ADD COLUMN IF NOT EXISTS subscriber_birthdate timestamp, ADD COLUMN IF NOT EXISTS subscriber_city varchar, ADD COLUMN IF NOT EXISTS subscriber_firstname varchar, ADD COLUMN IF NOT EXISTS subscriber_gender smallint, ADD COLUMN IF NOT EXISTS subscriber_ins_groupnum varchar, ADD COLUMN IF NOT EXISTS subscriber_lastname varchar, ADD COLUMN IF NOT EXISTS subscriber_mi varchar, ADD COLUMN IF NOT EXISTS subscriber_state varchar, ADD COLUMN IF NOT EXISTS subscriber_street1 varchar, ADD COLUMN IF NOT EXISTS subscriber_street2 varchar, ADD COLUMN IF NOT EXISTS subscriber_zipcode varchar;
-- v_CoverageTableRec
CREATE TABLE IF NOT EXISTS admin.v_coverage_table ();
ALTER TABLE admin.v_coverage_table ADD COLUMN IF NOT EXISTS begining_proc varchar, ADD COLUMN IF NOT EXISTS copayment numeric(14,4), ADD COLUMN IF NOT EXISTS cutoff_age smallint, ADD COLUMN IF NOT EXISTS deductible_type smallint, ADD COLUMN IF NOT EXISTS ending_proc varchar, ADD COLUMN IF NOT EXISTS name varchar, ADD COLUMN IF NOT EXISTS percent_cov smallint, ADD COLUMN IF NOT EXISTS requires_preauth smallint, ADD COLUMN IF NOT EXISTS table_id integer;
-- InsuranceDeductible
CREATE TABLE IF NOT EXISTS admin.v_deductibles ();
ALTER TABLE admin.v_deductibles ADD COLUMN IF NOT EXISTS dedmaxdefid integer, ADD COLUMN IF NOT EXISTS description varchar, ADD COLUMN IF NOT EXISTS familyannualamount numeric(14,4), ADD COLUMN IF NOT EXISTS familyannualmet numeric(14,4), ADD COLUMN IF NOT EXISTS indivannualmet numeric(14,4), ADD COLUMN IF NOT EXISTS indivlifetimeamount numeric(14,4), ADD COLUMN IF NOT EXISTS indivlifetimemet numeric(14,4), ADD COLUMN IF NOT EXISTS indvannualamount numeric(14,4), ADD COLUMN IF NOT EXISTS insuredid integer, ADD COLUMN IF NOT EXISTS iscurrentyear smallint, ADD COLUMN IF NOT EXISTS islegacy boolean, ADD COLUMN IF NOT EXISTS outofnetworkflag smallint, ADD COLUMN IF NOT EXISTS patid integer, ADD COLUMN IF NOT EXISTS planid integer;
-- eDexContactRecord
CREATE TABLE IF NOT EXISTS admin.v_edexcontacts ();
ALTER TABLE admin.v_edexcontacts ADD COLUMN IF NOT EXISTS addresses varchar, ADD COLUMN IF NOT EXISTS automodifiedtimestamp timestamp, ADD COLUMN IF NOT EXISTS companyname varchar, ADD COLUMN IF NOT EXISTS companyurl varchar, ADD COLUMN IF NOT EXISTS contactcategoryid integer, ADD COLUMN IF NOT EXISTS contactid integer, ADD COLUMN IF NOT EXISTS contactname varchar, ADD COLUMN IF NOT EXISTS defmedicalspecialityid integer, ADD COLUMN IF NOT EXISTS emailaddress varchar, ADD COLUMN IF NOT EXISTS locationnote varchar, ADD COLUMN IF NOT EXISTS medicalspecialitystr varchar, ADD COLUMN IF NOT EXISTS phones varchar;
CREATE SEQUENCE IF NOT EXISTS admin.v_edexcontacts_contactid_seq START 100000 OWNED BY admin.v_edexcontacts.contactid; ALTER TABLE admin.v_edexcontacts ALTER COLUMN contactid SET DEFAULT nextval('admin.v_edexcontacts_contactid_seq');
-- v_Employer
CREATE TABLE IF NOT EXISTS admin.v_employers ();
ALTER TABLE admin.v_employers ADD COLUMN IF NOT EXISTS address_line1 varchar, ADD COLUMN IF NOT EXISTS address_line2 varchar, ADD COLUMN IF NOT EXISTS city varchar, ADD COLUMN IF NOT EXISTS employer_id integer, ADD COLUMN IF NOT EXISTS employer_name varchar, ADD COLUMN IF NOT EXISTS modified_time_stamp timestamp, ADD COLUMN IF NOT EXISTS phone varchar, ADD COLUMN IF NOT EXISTS state varchar, ADD COLUMN IF NOT EXISTS zip_code varchar;
CREATE SEQUENCE IF NOT EXISTS admin.v_employers_employer_id_seq START 100000 OWNED BY admin.v_employers.employer_id; ALTER TABLE admin.v_employers ALTER COLUMN employer_id SET DEFAULT nextval('admin.v_employers_employer_id_seq');
-- v_InsurancePlan
CREATE TABLE IF NOT EXISTS admin.v_insurance_plans ();
ALTER TABLE admin.v_insurance_plans ADD COLUMN IF NOT EXISTS address_line1 varchar, ADD COLUMN IF NOT EXISTS address_line2 varchar, ADD COLUMN IF NOT EXISTS city varchar, ADD COLUMN IF NOT EXISTS contact varchar, ADD COLUMN IF NOT EXISTS diag_print_flag smallint, ADD COLUMN IF NOT EXISTS do_not_bill_ins_flag boolean, ADD COLUMN IF NOT EXISTS do_not_include_group smallint, ADD COLUMN IF NOT EXISTS employer_id integer, ADD COLUMN IF NOT EXISTS group_name varchar, ADD COLUMN IF NOT EXISTS group_number varchar, ADD COLUMN IF NOT EXISTS ins_co_name varchar, ADD COLUMN IF NOT EXISTS ins_flag smallint, ADD COLUMN IF NOT EXISTS ins_id integer, ADD COLUMN IF NOT EXISTS insurance_plan_type smallint, ADD COLUMN IF NOT EXISTS insurance_table_id integer, ADD COLUMN IF NOT EXISTS last_update timestamp, ADD COLUMN IF NOT EXISTS max_cov_fam numeric(14,4), ADD COLUMN IF NOT EXISTS max_cov_person numeric(14,4), ADD COLUMN IF NOT EXISTS national_plan_id varchar, ADD COLUMN IF NOT EXISTS other_ded_perfam numeric(14,4), ADD COLUMN IF NOT EXISTS other_ded_perperson numeric(14,4), ADD COLUMN IF NOT EXISTS other_ded_perperson_lt numeric(14,4), ADD COLUMN IF NOT EXISTS payor_id varchar, ADD COLUMN IF NOT EXISTS phone varchar, ADD COLUMN IF NOT EXISTS phone_ext varchar, ADD COLUMN IF NOT EXISTS prv_ded_perfam numeric(14,4), ADD COLUMN IF NOT EXISTS prv_ded_perperson numeric(14,4), ADD COLUMN IF NOT EXISTS prv_ded_perperson_lt numeric(14,4), ADD COLUMN IF NOT EXISTS renew_month smallint, ADD COLUMN IF NOT EXISTS source_of_payment smallint, ADD COLUMN IF NOT EXISTS state varchar, ADD COLUMN IF NOT EXISTS std_ded_perfam numeric(14,4), ADD COLUMN IF NOT EXISTS std_ded_perperson numeric(14,4), ADD COLUMN IF NOT EXISTS std_ded_perperson_lt numeric(14,4), ADD COLUMN IF NOT EXISTS time_limit smallint, ADD COLUMN IF NOT EXISTS union_number varchar, ADD COLUMN IF NOT EXISTS zipcode varchar;
CREATE SEQUENCE IF NOT EXISTS admin.v_insurance_plans_ins_id_seq START 100000 OWNED BY admin.v_insurance_plans.ins_id; ALTER TABLE admin.v_insurance_plans ALTER COLUMN ins_id SET DEFAULT nextval('admin.v_insurance_plans_ins_id_seq');
-- v_InsuredRec
CREATE TABLE IF NOT EXISTS admin.v_insured ();
ALTER TABLE admin.v_insured ADD COLUMN IF NOT EXISTS family_benifits numeric(14,4), ADD COLUMN IF NOT EXISTS family_oth_ded_met numeric(14,4), ADD COLUMN IF NOT EXISTS family_prv_ded_met numeric(14,4), ADD COLUMN IF NOT EXISTS family_std_ded_met numeric(14,4), ADD COLUMN IF NOT EXISTS id_num varchar, ADD COLUMN IF NOT EXISTS ins_party_id integer, ADD COLUMN IF NOT EXISTS ins_plan_id integer, ADD COLUMN IF NOT EXISTS ins_type smallint, ADD COLUMN IF NOT EXISTS insured_id integer;
-- v_Lab
CREATE TABLE IF NOT EXISTS admin.v_lab ();
ALTER TABLE admin.v_lab ADD COLUMN IF NOT EXISTS address_line1 varchar, ADD COLUMN IF NOT EXISTS address_line2 varchar, ADD COLUMN IF NOT EXISTS city varchar, ADD COLUMN IF NOT EXISTS contact varchar, ADD COLUMN IF NOT EXISTS email varchar, ADD COLUMN IF NOT EXISTS fax varchar, ADD COLUMN IF NOT EXISTS lab_id integer, ADD COLUMN IF NOT EXISTS name varchar, ADD COLUMN IF NOT EXISTS phone varchar, ADD COLUMN IF NOT EXISTS phone_ext varchar, ADD COLUMN IF NOT EXISTS state varchar, ADD COLUMN IF NOT EXISTS zip_code varchar;
CREATE SEQUENCE IF NOT EXISTS admin.v_lab_lab_id_seq START 100000 OWNED BY admin.v_lab.lab_id; ALTER TABLE admin.v_lab ALTER COLUMN lab_id SET DEFAULT nextval('admin.v_lab_lab_id_seq');
-- InsuranceMaximum
CREATE TABLE IF NOT EXISTS admin.v_maximums ();
ALTER TABLE admin.v_maximums ADD COLUMN IF NOT EXISTS dedmaxdefid integer, ADD COLUMN IF NOT EXISTS description varchar, ADD COLUMN IF NOT EXISTS familyannualamount numeric(14,4), ADD COLUMN IF NOT EXISTS familyannualmet numeric(14,4), ADD COLUMN IF NOT EXISTS indivannualmet numeric(14,4), ADD COLUMN IF NOT EXISTS indivlifetimeamount numeric(14,4), ADD COLUMN IF NOT EXISTS indivlifetimemet numeric(14,4), ADD COLUMN IF NOT EXISTS indvannualamount numeric(14,4), ADD COLUMN IF NOT EXISTS insuredid integer, ADD COLUMN IF NOT EXISTS iscurrentyear smallint, ADD COLUMN IF NOT EXISTS islegacy boolean, ADD COLUMN IF NOT EXISTS outofnetworkflag smallint, ADD COLUMN IF NOT EXISTS patid integer, ADD COLUMN IF NOT EXISTS planid integer;
-- vNoteRec_Appt
CREATE TABLE IF NOT EXISTS admin.v_notes ();
ALTER TABLE admin.v_notes ADD COLUMN IF NOT EXISTS lastmodified timestamp, ADD COLUMN IF NOT EXISTS noteid integer, ADD COLUMN IF NOT EXISTS notetext varchar, ADD COLUMN IF NOT EXISTS notetype integer;
-- v_DEF_Operatory
CREATE TABLE IF NOT EXISTS admin.v_operatory ();
ALTER TABLE admin.v_operatory ADD COLUMN IF NOT EXISTS automodifiedtimestamp timestamp, ADD COLUMN IF NOT EXISTS op_automodifiedtimestamp timestamp, ADD COLUMN IF NOT EXISTS op_id varchar, ADD COLUMN IF NOT EXISTS op_title varchar;
-- v_Patient
CREATE TABLE IF NOT EXISTS admin.v_patient ();
ALTER TABLE admin.v_patient ADD COLUMN IF NOT EXISTS address_line1 varchar, ADD COLUMN IF NOT EXISTS address_line2 varchar, ADD COLUMN IF NOT EXISTS birth_date timestamp, ADD COLUMN IF NOT EXISTS chart_num varchar, ADD COLUMN IF NOT EXISTS city varchar, ADD COLUMN IF NOT EXISTS driverslicense varchar, ADD COLUMN IF NOT EXISTS email varchar, ADD COLUMN IF NOT EXISTS employer_id integer, ADD COLUMN IF NOT EXISTS fax varchar, ADD COLUMN IF NOT EXISTS first_name varchar, ADD COLUMN IF NOT EXISTS first_visit_date timestamp, ADD COLUMN IF NOT EXISTS gender smallint, ADD COLUMN IF NOT EXISTS guar_guid varchar, ADD COLUMN IF NOT EXISTS guar_id integer, ADD COLUMN IF NOT EXISTS home_phone varchar, ADD COLUMN IF NOT EXISTS last_missed_appointment timestamp, ADD COLUMN IF NOT EXISTS last_name varchar, ADD COLUMN IF NOT EXISTS last_visit_date timestamp, ADD COLUMN IF NOT EXISTS mi varchar, ADD COLUMN IF NOT EXISTS mobile_phone varchar, ADD COLUMN IF NOT EXISTS note varchar, ADD COLUMN IF NOT EXISTS num_of_missed_appointments smallint, ADD COLUMN IF NOT EXISTS other_phone varchar, ADD COLUMN IF NOT EXISTS patient_guid varchar, ADD COLUMN IF NOT EXISTS patient_id integer, ADD COLUMN IF NOT EXISTS preferred_name varchar, ADD COLUMN IF NOT EXISTS pri_provider_first_name varchar, ADD COLUMN IF NOT EXISTS pri_provider_id varchar, ADD COLUMN IF NOT EXISTS pri_provider_last_name varchar, ADD COLUMN IF NOT EXISTS primdentalinsuredid integer, ADD COLUMN IF NOT EXISTS primmedicalinsuredid integer, ADD COLUMN IF NOT EXISTS privacy_flags smallint, ADD COLUMN IF NOT EXISTS salutation varchar, ADD COLUMN IF NOT EXISTS sec_provider_first_name varchar, ADD COLUMN IF NOT EXISTS sec_provider_id varchar, ADD COLUMN IF NOT EXISTS sec_provider_last_name varchar, ADD COLUMN IF NOT EXISTS secdentalinsuredid integer, ADD COLUMN IF NOT EXISTS secmedicalinsuredid integer, ADD COLUMN IF NOT EXISTS social_sec_num varchar, ADD COLUMN IF NOT EXISTS state varchar, ADD COLUMN IF NOT EXISTS status smallint, ADD COLUMN IF NOT EXISTS title varchar, ADD COLUMN IF NOT EXISTS work_ext varchar, ADD COLUMN IF NOT EXISTS work_phone varchar, ADD COLUMN IF NOT EXISTS zipcode varchar;
CREATE SEQUENCE IF NOT EXISTS admin.v_patient_patient_id_seq START 100000 OWNED BY admin.v_patient.patient_id; ALTER TABLE admin.v_patient ALTER COLUMN patient_id SET DEFAULT nextval('admin.v_patient_patient_id_seq');
-- v_PatientRecall
CREATE TABLE IF NOT EXISTS admin.v_patient_recall ();
ALTER TABLE admin.v_patient_recall ADD COLUMN IF NOT EXISTS due_date timestamp, ADD COLUMN IF NOT EXISTS first_name varchar, ADD COLUMN IF NOT EXISTS last_name varchar, ADD COLUMN IF NOT EXISTS patient_id integer, ADD COLUMN IF NOT EXISTS prov_id varchar, ADD COLUMN IF NOT EXISTS provider_first_name varchar, ADD COLUMN IF NOT EXISTS provider_last_name varchar, ADD COLUMN IF NOT EXISTS recall_description varchar, ADD COLUMN IF NOT EXISTS recall_type varchar;
-- v_DEF_PaymentTypes
CREATE TABLE IF NOT EXISTS admin.v_payment_types ();
ALTER TABLE admin.v_payment_types ADD COLUMN IF NOT EXISTS def_id smallint, ADD COLUMN IF NOT EXISTS descript varchar, ADD COLUMN IF NOT EXISTS modified_time_stamp timestamp;
-- DORVEFEN_PendingClaimsRec
CREATE TABLE IF NOT EXISTS admin.v_pending_claims ();
ALTER TABLE admin.v_pending_claims ADD COLUMN IF NOT EXISTS claim_date_sent timestamp, ADD COLUMN IF NOT EXISTS claim_guid varchar, ADD COLUMN IF NOT EXISTS claim_id integer, ADD COLUMN IF NOT EXISTS claim_idnum varchar, ADD COLUMN IF NOT EXISTS claim_ins_est numeric(14,4), ADD COLUMN IF NOT EXISTS claim_onhold_date timestamp, ADD COLUMN IF NOT EXISTS claim_resent_date timestamp, ADD COLUMN IF NOT EXISTS claim_signonfile smallint, ADD COLUMN IF NOT EXISTS claim_total_billed numeric(14,4), ADD COLUMN IF NOT EXISTS claim_tracer_date timestamp, ADD COLUMN IF NOT EXISTS date_of_claim timestamp, ADD COLUMN IF NOT EXISTS inscarrier_groupname varchar, ADD COLUMN IF NOT EXISTS inscarrier_groupnum varchar, ADD COLUMN IF NOT EXISTS inscarrier_insconame varchar, ADD COLUMN IF NOT EXISTS inscarrier_insid integer, ADD COLUMN IF NOT EXISTS inscarrier_phone varchar, ADD COLUMN IF NOT EXISTS inscarrier_phoneext varchar, ADD COLUMN IF NOT EXISTS modified_time_stamp timestamp, ADD COLUMN IF NOT EXISTS patient_birthdate timestamp, ADD COLUMN IF NOT EXISTS patient_firstname varchar, ADD COLUMN IF NOT EXISTS patient_lastname varchar, ADD COLUMN IF NOT EXISTS patient_mi varchar, ADD COLUMN IF NOT EXISTS patient_patid integer, ADD COLUMN IF NOT EXISTS sent_claim_status smallint, ADD COLUMN IF NOT EXISTS subscriber_firstname varchar, ADD COLUMN IF NOT EXISTS subscriber_lastname varchar, ADD COLUMN IF NOT EXISTS subscriber_mi varchar;
-- PostDatedChequeExRecord
CREATE TABLE IF NOT EXISTS admin.v_postdatedcheque ();
ALTER TABLE admin.v_postdatedcheque ADD COLUMN IF NOT EXISTS addrid integer, ADD COLUMN IF NOT EXISTS aging0to30 numeric(14,4), ADD COLUMN IF NOT EXISTS aging31to60 numeric(14,4), ADD COLUMN IF NOT EXISTS aging61to90 numeric(14,4), ADD COLUMN IF NOT EXISTS aging91plus numeric(14,4), ADD COLUMN IF NOT EXISTS allocationmethod integer, ADD COLUMN IF NOT EXISTS banknumber varchar, ADD COLUMN IF NOT EXISTS billingtype smallint, ADD COLUMN IF NOT EXISTS chartnum varchar, ADD COLUMN IF NOT EXISTS chequeamt numeric(14,4), ADD COLUMN IF NOT EXISTS chequedate timestamp, ADD COLUMN IF NOT EXISTS chequeid integer, ADD COLUMN IF NOT EXISTS chequenumber varchar, ADD COLUMN IF NOT EXISTS city varchar, ADD COLUMN IF NOT EXISTS createdate timestamp, ADD COLUMN IF NOT EXISTS descript varchar, ADD COLUMN IF NOT EXISTS firstname varchar, ADD COLUMN IF NOT EXISTS guarfirstname varchar, ADD COLUMN IF NOT EXISTS guarlastname varchar, ADD COLUMN IF NOT EXISTS guarmi varchar, ADD COLUMN IF NOT EXISTS guarpatid integer, ADD COLUMN IF NOT EXISTS lastname varchar, ADD COLUMN IF NOT EXISTS lastpayamt numeric(14,4), ADD COLUMN IF NOT EXISTS lastpaydate timestamp, ADD COLUMN IF NOT EXISTS mi varchar, ADD COLUMN IF NOT EXISTS patid integer, ADD COLUMN IF NOT EXISTS paytypeid integer, ADD COLUMN IF NOT EXISTS phone varchar, ADD COLUMN IF NOT EXISTS provid varchar, ADD COLUMN IF NOT EXISTS splitmethod integer, ADD COLUMN IF NOT EXISTS ssn varchar, ADD COLUMN IF NOT EXISTS state varchar, ADD COLUMN IF NOT EXISTS street1 varchar, ADD COLUMN IF NOT EXISTS zipcode varchar;
-- v_PracticeInfo
CREATE TABLE IF NOT EXISTS admin.v_practice_information ();
ALTER TABLE admin.v_practice_information ADD COLUMN IF NOT EXISTS address_line1 varchar, ADD COLUMN IF NOT EXISTS address_line2 varchar, ADD COLUMN IF NOT EXISTS city varchar, ADD COLUMN IF NOT EXISTS deposit_slip varchar, ADD COLUMN IF NOT EXISTS fiscal_beg_month smallint, ADD COLUMN IF NOT EXISTS modified_time_stamp timestamp, ADD COLUMN IF NOT EXISTS phone varchar, ADD COLUMN IF NOT EXISTS phone_ext varchar, ADD COLUMN IF NOT EXISTS practice_name varchar, ADD COLUMN IF NOT EXISTS state varchar, ADD COLUMN IF NOT EXISTS statement_info smallint, ADD COLUMN IF NOT EXISTS zip_code varchar;
-- v_DEF_MedicalAlerts
CREATE TABLE IF NOT EXISTS admin.v_practice_medical_alerts ();
ALTER TABLE admin.v_practice_medical_alerts ADD COLUMN IF NOT EXISTS def_id smallint, ADD COLUMN IF NOT EXISTS descript varchar, ADD COLUMN IF NOT EXISTS modified_time_stamp timestamp;
-- v_ProcedureRec
CREATE TABLE IF NOT EXISTS admin.v_procedures ();
ALTER TABLE admin.v_procedures ADD COLUMN IF NOT EXISTS proc_amt numeric(14,4), ADD COLUMN IF NOT EXISTS proc_amtpreauth numeric(14,4), ADD COLUMN IF NOT EXISTS proc_amtpriminspaid numeric(14,4), ADD COLUMN IF NOT EXISTS proc_amtsecinspaid numeric(14,4), ADD COLUMN IF NOT EXISTS proc_amtsecpreauth numeric(14,4), ADD COLUMN IF NOT EXISTS proc_amtsecpreauthcents smallint, ADD COLUMN IF NOT EXISTS proc_amtsecpreauthdollar smallint, ADD COLUMN IF NOT EXISTS proc_appliedtopa boolean, ADD COLUMN IF NOT EXISTS proc_authstatus smallint, ADD COLUMN IF NOT EXISTS proc_authstatus2 smallint, ADD COLUMN IF NOT EXISTS proc_cdalabcode smallint, ADD COLUMN IF NOT EXISTS proc_cdalabcode2 varchar, ADD COLUMN IF NOT EXISTS proc_cdareason smallint, ADD COLUMN IF NOT EXISTS proc_chartstatus smallint, ADD COLUMN IF NOT EXISTS proc_checknum varchar, ADD COLUMN IF NOT EXISTS proc_claimid integer, ADD COLUMN IF NOT EXISTS proc_completiondate timestamp, ADD COLUMN IF NOT EXISTS proc_createdate timestamp, ADD COLUMN IF NOT EXISTS proc_diag boolean, ADD COLUMN IF NOT EXISTS proc_donotbillinsflag boolean, ADD COLUMN IF NOT EXISTS proc_guarid integer, ADD COLUMN IF NOT EXISTS proc_history boolean, ADD COLUMN IF NOT EXISTS proc_invalidasofflagstpdate timestamp, ADD COLUMN IF NOT EXISTS proc_labexpense numeric(14,4), ADD COLUMN IF NOT EXISTS proc_labfee2 numeric(14,4), ADD COLUMN IF NOT EXISTS proc_materialcost numeric(14,4), ADD COLUMN IF NOT EXISTS proc_medproctype boolean, ADD COLUMN IF NOT EXISTS proc_paintflag boolean, ADD COLUMN IF NOT EXISTS proc_patid integer, ADD COLUMN IF NOT EXISTS proc_preauthid integer, ADD COLUMN IF NOT EXISTS proc_primestoverride4orphaned numeric(14,4), ADD COLUMN IF NOT EXISTS proc_proccodeid integer, ADD COLUMN IF NOT EXISTS proc_procdate timestamp, ADD COLUMN IF NOT EXISTS proc_procid integer, ADD COLUMN IF NOT EXISTS proc_proclogclass smallint, ADD COLUMN IF NOT EXISTS proc_proclogorder smallint, ADD COLUMN IF NOT EXISTS proc_provid varchar, ADD COLUMN IF NOT EXISTS proc_refid integer, ADD COLUMN IF NOT EXISTS proc_reftype smallint, ADD COLUMN IF NOT EXISTS proc_secestoverride4orphaned numeric(14,4), ADD COLUMN IF NOT EXISTS proc_srflag smallint, ADD COLUMN IF NOT EXISTS proc_srflagex integer, ADD COLUMN IF NOT EXISTS proc_startcompdatereq smallint, ADD COLUMN IF NOT EXISTS proc_startdate timestamp, ADD COLUMN IF NOT EXISTS proc_surf5 boolean, ADD COLUMN IF NOT EXISTS proc_surfacestring bytea, ADD COLUMN IF NOT EXISTS proc_surfd boolean, ADD COLUMN IF NOT EXISTS proc_surff boolean, ADD COLUMN IF NOT EXISTS proc_surfl boolean, ADD COLUMN IF NOT EXISTS proc_surfm smallint, ADD COLUMN IF NOT EXISTS proc_surfo boolean, ADD COLUMN IF NOT EXISTS proc_toothrangeend smallint, ADD COLUMN IF NOT EXISTS proc_toothrangestart smallint, ADD COLUMN IF NOT EXISTS proc_txcaseid integer, ADD COLUMN IF NOT EXISTS proc_txcaseindex smallint;
-- v_Provider
CREATE TABLE IF NOT EXISTS admin.v_provider ();
ALTER TABLE admin.v_provider ADD COLUMN IF NOT EXISTS address_line1 varchar, ADD COLUMN IF NOT EXISTS address_line2 varchar, ADD COLUMN IF NOT EXISTS automodifiedtimestamp timestamp, ADD COLUMN IF NOT EXISTS bluecross_id varchar, ADD COLUMN IF NOT EXISTS city varchar, ADD COLUMN IF NOT EXISTS drug_id varchar, ADD COLUMN IF NOT EXISTS first_name varchar, ADD COLUMN IF NOT EXISTS inactive boolean, ADD COLUMN IF NOT EXISTS isblueshield integer, ADD COLUMN IF NOT EXISTS isnonperson boolean, ADD COLUMN IF NOT EXISTS issecondaryprovider integer, ADD COLUMN IF NOT EXISTS last_name varchar, ADD COLUMN IF NOT EXISTS medicaid_id varchar, ADD COLUMN IF NOT EXISTS mi varchar, ADD COLUMN IF NOT EXISTS npi varchar, ADD COLUMN IF NOT EXISTS other_id varchar, ADD COLUMN IF NOT EXISTS prov_num varchar, ADD COLUMN IF NOT EXISTS provider_id varchar, ADD COLUMN IF NOT EXISTS specialty_id integer, ADD COLUMN IF NOT EXISTS ssn varchar, ADD COLUMN IF NOT EXISTS state varchar, ADD COLUMN IF NOT EXISTS state_id varchar, ADD COLUMN IF NOT EXISTS suffix varchar, ADD COLUMN IF NOT EXISTS tin varchar, ADD COLUMN IF NOT EXISTS work_phone varchar, ADD COLUMN IF NOT EXISTS work_phone_ext varchar, ADD COLUMN IF NOT EXISTS zip_code varchar;
-- v_Referral
CREATE TABLE IF NOT EXISTS admin.v_referral ();
ALTER TABLE admin.v_referral ADD COLUMN IF NOT EXISTS address_line1 varchar, ADD COLUMN IF NOT EXISTS address_line2 varchar, ADD COLUMN IF NOT EXISTS automodifiedtimestamp timestamp, ADD COLUMN IF NOT EXISTS city varchar, ADD COLUMN IF NOT EXISTS contact_id varchar, ADD COLUMN IF NOT EXISTS email_address1 varchar, ADD COLUMN IF NOT EXISTS email_address2 varchar, ADD COLUMN IF NOT EXISTS fax varchar, ADD COLUMN IF NOT EXISTS first_name varchar, ADD COLUMN IF NOT EXISTS last_name varchar, ADD COLUMN IF NOT EXISTS mi varchar, ADD COLUMN IF NOT EXISTS non_person_flag boolean, ADD COLUMN IF NOT EXISTS note varchar, ADD COLUMN IF NOT EXISTS other_phone varchar, ADD COLUMN IF NOT EXISTS phone varchar, ADD COLUMN IF NOT EXISTS phone_ext varchar, ADD COLUMN IF NOT EXISTS ref_id integer, ADD COLUMN IF NOT EXISTS ref_type smallint, ADD COLUMN IF NOT EXISTS salutation varchar, ADD COLUMN IF NOT EXISTS send_email boolean, ADD COLUMN IF NOT EXISTS specialty_id smallint, ADD COLUMN IF NOT EXISTS state varchar, ADD COLUMN IF NOT EXISTS title varchar, ADD COLUMN IF NOT EXISTS use_email boolean, ADD COLUMN IF NOT EXISTS zip varchar;
CREATE SEQUENCE IF NOT EXISTS admin.v_referral_ref_id_seq START 100000 OWNED BY admin.v_referral.ref_id; ALTER TABLE admin.v_referral ALTER COLUMN ref_id SET DEFAULT nextval('admin.v_referral_ref_id_seq');
-- v_DEF_Specialty
CREATE TABLE IF NOT EXISTS admin.v_referral_specialty ();
ALTER TABLE admin.v_referral_specialty ADD COLUMN IF NOT EXISTS defid smallint, ADD COLUMN IF NOT EXISTS description varchar;
-- v_PatientPrescriptions
CREATE TABLE IF NOT EXISTS admin.v_rx_patient ();
ALTER TABLE admin.v_rx_patient ADD COLUMN IF NOT EXISTS aswritten smallint, ADD COLUMN IF NOT EXISTS description varchar, ADD COLUMN IF NOT EXISTS dispense varchar, ADD COLUMN IF NOT EXISTS drug_name varchar, ADD COLUMN IF NOT EXISTS first_name varchar, ADD COLUMN IF NOT EXISTS last_name varchar, ADD COLUMN IF NOT EXISTS mi varchar, ADD COLUMN IF NOT EXISTS note varchar, ADD COLUMN IF NOT EXISTS patient_guid varchar, ADD COLUMN IF NOT EXISTS patient_id integer, ADD COLUMN IF NOT EXISTS provider_id varchar, ADD COLUMN IF NOT EXISTS refills integer, ADD COLUMN IF NOT EXISTS rx_date timestamp, ADD COLUMN IF NOT EXISTS rx_definition_id integer, ADD COLUMN IF NOT EXISTS rx_id integer, ADD COLUMN IF NOT EXISTS sig varchar;
CREATE SEQUENCE IF NOT EXISTS admin.v_rx_patient_rx_id_seq START 100000 OWNED BY admin.v_rx_patient.rx_id; ALTER TABLE admin.v_rx_patient ALTER COLUMN rx_id SET DEFAULT nextval('admin.v_rx_patient_rx_id_seq');
-- v_Staff
CREATE TABLE IF NOT EXISTS admin.v_staff ();
ALTER TABLE admin.v_staff ADD COLUMN IF NOT EXISTS address_line1 varchar, ADD COLUMN IF NOT EXISTS address_line2 varchar, ADD COLUMN IF NOT EXISTS automodifiedtimestamp timestamp, ADD COLUMN IF NOT EXISTS city varchar, ADD COLUMN IF NOT EXISTS first_name varchar, ADD COLUMN IF NOT EXISTS inactive boolean, ADD COLUMN IF NOT EXISTS isnonperson boolean, ADD COLUMN IF NOT EXISTS last_name varchar, ADD COLUMN IF NOT EXISTS mi varchar, ADD COLUMN IF NOT EXISTS ssn varchar, ADD COLUMN IF NOT EXISTS staff_id varchar, ADD COLUMN IF NOT EXISTS state varchar, ADD COLUMN IF NOT EXISTS title varchar, ADD COLUMN IF NOT EXISTS work_phone varchar, ADD COLUMN IF NOT EXISTS work_phone_ext varchar, ADD COLUMN IF NOT EXISTS zip_code varchar;
-- MorePatientInfoAdditionalRecord, WebPatientRec, WebPatientUpdateRec
CREATE TABLE IF NOT EXISTS admin.webpatient ();
ALTER TABLE admin.webpatient ADD COLUMN IF NOT EXISTS automodifiedtimestamp timestamp, ADD COLUMN IF NOT EXISTS emailaddr varchar, ADD COLUMN IF NOT EXISTS famedit smallint, ADD COLUMN IF NOT EXISTS patfampassword boolean, ADD COLUMN IF NOT EXISTS patid integer, ADD COLUMN IF NOT EXISTS patlastsent integer, ADD COLUMN IF NOT EXISTS patpassword varchar, ADD COLUMN IF NOT EXISTS patpassworddate timestamp, ADD COLUMN IF NOT EXISTS patuserid varchar;
-- PatPaymentRecord, PaymentRecord, SearchPaymentRecord: the payments of the procedure log (class 1, chart status 90)
CREATE OR REPLACE VIEW admin.payment_view AS SELECT procid AS paymentid, patid, guarid, procdate AS paymentdate, proccodeid AS patpaymentlink,
  preauthid AS easypaytransid, proclogorder AS defpayid, provid, history, amt, createdate, checknum, surfacestring AS banknum, appliedtopa, isdorrorix,
  automodifiedtimestamp FROM admin.fullproclog WHERE proclogclass = 1 AND chartstatus = 90;
-- c-tree's IfNull(value, default), as the given SQL uses it (the recurring task queue's display index).
CREATE OR REPLACE FUNCTION admin.ifnull(anycompatible, anycompatible) RETURNS anycompatible LANGUAGE sql AS 'SELECT COALESCE($1, $2)';
-- 018's PatientInsuranceDetail reads it through its given query (the subscriber's employer).
ALTER TABLE admin.patient ADD COLUMN IF NOT EXISTS empid integer;
-- Payment agreements with their guarantor, billing type, notes, aging and saved card, as 240's
-- PaymentAgreementForPatient and PaymentAgreementsDao read them (Rallato.POAssist.Finance.PaymentAgreementWithDataRecord).
CREATE OR REPLACE VIEW admin.paymentagreementview AS
SELECT pa.guarid, p.firstname, p.mi, p.lastname, p.provid1, ag.billingtype, bt.descript AS btdescription,
       pa.agreementid, pa.interval, pa.paymentamt,
       (SELECT count(*) FROM admin.fullnotes n WHERE n.notetype = 32 AND n.noteid = pa.guarid)::integer AS panotecount,
       (SELECT count(*) FROM admin.fullnotes n WHERE n.notetype = 16 AND n.noteid = pa.guarid)::integer AS guarnotecount,
       pa.agreementdate, pa.pabalance, pa.firstpaymentdate, pa.paymentcount,
       a.phone, p.workphone, (SELECT v.mobile_phone FROM admin.v_patient v WHERE v.patient_id = pa.guarid LIMIT 1) AS mobilephone,
       COALESCE(ag.aging0to30, 0) + COALESCE(ag.aging31to60, 0) + COALESCE(ag.aging61to90, 0) + COALESCE(ag.aging91plus, 0) AS familybalance,
       ag.lastpaydate, ag.lastpayamt, ag.lastbillingdate, ag.aging0to30, ag.aging31to60, ag.aging61to90, ag.aging91plus,
       t.token, t.consentid, t.lastfour, t.expirationdate, t.cardtype, pa.automodifiedtimestamp
FROM admin.pmtagree pa
JOIN admin.patient p ON p.patid = pa.guarid
LEFT JOIN admin.address a ON a.addrid = p.addrid
LEFT JOIN admin.aging ag ON ag.guarid = pa.guarid
LEFT JOIN admin.fulldef bt ON bt.deftype = 1 AND bt.defid = ag.billingtype
LEFT JOIN admin.creditcardtokens t ON t.creditcardtokenid = pa.creditcardtokenid
WHERE pa.agreementtype = 1;
-- c-tree stamps automodifiedtimestamp on insert; 240's RequiredAttachmentsDao tells a stored requirement by it.
ALTER TABLE admin.reqclaimattach ALTER COLUMN automodifiedtimestamp SET DEFAULT LOCALTIMESTAMP;

-- ---- issue 20: 007_CareCredit (LaunchCareCreditSite.LogCareCreditData): "call admin.p_sp_addlogfileentry(?,?,?,?,?)" writes one
-- log entry (type, date text, status, file label, data) ----
-- (a function: psqlODBC sends the ODBC call escape as SELECT)
CREATE OR REPLACE FUNCTION admin.p_sp_addlogfileentry(logtype integer, logdate varchar, status integer, logfile varchar, logdata varchar) RETURNS void LANGUAGE sql AS $$
  INSERT INTO admin.logfileentry (logtype, createtimestamp, status, name, data) VALUES ($1, $2::timestamp, $3, $4, $5) $$;

-- ---- issue 20: 251_ElveNia (ViewWebSyncHistory): the practice's web account, "-PR-" row, whose user and password key the WebSync logs ----
CREATE TABLE IF NOT EXISTS admin.webrsc (webrscid varchar(8) PRIMARY KEY, userid varchar(64), password varchar(64));

-- ---- issue 22: 266 ClaimsApi, 085, 208: claim status notes and their links (ClaimStatusDao), the claim's adjustment reasons (Claim2Dao),
-- tax discount definitions (Rallato.POAssist.TaxDiscount), the claim report batch (018's ReportClaimRecord) ----
CREATE TABLE IF NOT EXISTS admin.largenote (noteid integer PRIMARY KEY, note varchar, createdate timestamp, automodifiedtimestamp timestamp);
CREATE SEQUENCE IF NOT EXISTS admin.largenote_noteid_seq START 100000 OWNED BY admin.largenote.noteid; ALTER TABLE admin.largenote ALTER COLUMN noteid SET DEFAULT nextval('admin.largenote_noteid_seq');
CREATE TABLE IF NOT EXISTS admin.claimstatusnotelink (linkid integer PRIMARY KEY, claimid integer, notestatus smallint, noteid integer, type smallint, creator varchar(50), statusdatetime timestamp, automodifiedtimestamp timestamp);
CREATE SEQUENCE IF NOT EXISTS admin.claimstatusnotelink_linkid_seq START 100000 OWNED BY admin.claimstatusnotelink.linkid; ALTER TABLE admin.claimstatusnotelink ALTER COLUMN linkid SET DEFAULT nextval('admin.claimstatusnotelink_linkid_seq');
CREATE TABLE IF NOT EXISTS admin.claimadjreason (claimid integer, claimadjgroup varchar(2), claimadjreason varchar(5), claimadjamount numeric(14,4), itemizedflag smallint);
CREATE TABLE IF NOT EXISTS admin.taxdiscountdefinition (defid integer PRIMARY KEY, description varchar(64), procadjid integer);
-- its type (0 adjustment, 1 tax charge, 2 discount charge), percentage, rounding and fee schedule (144's tax/discount window)
ALTER TABLE admin.taxdiscountdefinition ADD COLUMN IF NOT EXISTS type smallint DEFAULT 0, ADD COLUMN IF NOT EXISTS percent numeric(9,4) DEFAULT 0, ADD COLUMN IF NOT EXISTS rounded smallint DEFAULT 0, ADD COLUMN IF NOT EXISTS usefeeschedule smallint DEFAULT 0, ADD COLUMN IF NOT EXISTS feeschedtype integer DEFAULT 0;
-- The claim report batch is the practice's reports that a claim names (its form, and its attachment report), so that the
-- report status that ClaimStatusDao writes to admin.reports is the batch row's status; a workstation's rows are those it batched.
ALTER TABLE admin.reports ADD COLUMN IF NOT EXISTS stationid integer;
CREATE OR REPLACE VIEW admin.reportclaim AS SELECT r.rptid, r.rptstatus, r.rpttype, r.rptdate, r.rptname, r.descript, r.rptdata,
  CAST(CASE WHEN r.rptid = c.attachrptrecid AND r.rptid <> c.rptrecordid THEN 1 ELSE 0 END AS smallint) AS attachrpt, c.claimid, c.instype, r.stationid, r.automodifiedtimestamp
  FROM admin.reports r JOIN admin.claim c ON r.rptid IN (c.rptrecordid, c.attachrptrecid);
ALTER TABLE admin.patient ADD COLUMN IF NOT EXISTS priminsrel smallint, ADD COLUMN IF NOT EXISTS secinsrel smallint, ADD COLUMN IF NOT EXISTS primmedinsrel smallint, ADD COLUMN IF NOT EXISTS secmedinsrel smallint;

-- ---- issue 23: 203_QuickLabelsDll / 044_QuickLabels: the patient's other id, own fee schedule and family position (1 single,
-- 2 married, 3 child, 4 other) that the label merge fields print (Rallato.POAssist Patient), and the practice's default Quick Labels.
-- The default labels are seeded by name; their text is written by Quick Labels itself on its first start on a workstation
-- (MainForm.UpdateDefaultLabels, while the INF flag [QUICKLABELS] QL_Def_Update is "needed"). ----
ALTER TABLE admin.patient ADD COLUMN IF NOT EXISTS otherid varchar, ADD COLUMN IF NOT EXISTS feesched smallint, ADD COLUMN IF NOT EXISTS fampos smallint;
INSERT INTO admin.quicklabel (defaultlabel, showinlist, labelname, labeltext, numcopies, previewheight, previewwidth)
SELECT true, true, n, '', 1, 100, 262 FROM unnest(ARRAY['Patient Mailing Label', 'Guarantor Mailing Label', 'Patient Chart Label',
  'Primary Dental Insurance Label', 'Secondary Dental Insurance Label', 'Referred By Patient Label', 'Referred By Dr/Other Label',
  'Referred To Doctor Label', 'Abbreviated Chart Label', 'Detailed Chart Label', 'Patient Name Chart Label',
  'Appointment Reminder Label', 'Selected Appt Reminder Label']) AS n
WHERE NOT EXISTS (SELECT 1 FROM admin.quicklabel q WHERE q.labelname = n AND q.defaultlabel);

-- ---- 172_RallatoRx (Rallato.Rx): the identification that a patient's Canadian prescriptions carry (POAssist Patient.CanadaRxId, CanadaRxIdType; EPrescriptionType values). ----
ALTER TABLE admin.patient ADD COLUMN IF NOT EXISTS canadarxid varchar(30), ADD COLUMN IF NOT EXISTS canadarxidtype smallint;

-- ---- 172_RallatoRx (018's RxRecord): the c-tree server's prescription procedures, called as "call admin.p_sp_...(?,...)" (text, so
-- PostgreSQL procedures; the results come back as the INOUT parameters left at their defaults). A patient prescription made from a
-- template (its GUID given) is a standard one. Deleting a patient prescription removes its row. ----
CREATE OR REPLACE PROCEDURE admin.p_sp_addpracticeprescription(drug_name varchar, description varchar, dispense varchar, refills integer,
  as_written boolean, rx_sig varchar, rx_note varchar, INOUT "prescritionGuid" varchar DEFAULT NULL, INOUT "prescritionId" integer DEFAULT NULL,
  INOUT "createDate" timestamp DEFAULT NULL) LANGUAGE plpgsql AS $$
BEGIN
  "prescritionGuid" := gen_random_uuid()::varchar; "createDate" := LOCALTIMESTAMP;
  INSERT INTO admin.rxrec (rxguid, istemplate, isstandard, createdate, rxdate, drugname, descript, dispense, refills, dispenseaswritten, sigtext, notetext, patid)
    VALUES ("prescritionGuid", true, true, "createDate", "createDate", drug_name, description, dispense, refills, as_written, rx_sig, rx_note, 0)
    RETURNING rxid INTO "prescritionId";
END $$;
CREATE OR REPLACE PROCEDURE admin.p_sp_addpatientprescription(patient_guid varchar, rx_date timestamp, template_guid varchar, drug_name varchar,
  description varchar, dispense varchar, as_written boolean, refills integer, provider_id varchar, rx_sig varchar, rx_note varchar,
  INOUT "prescritionGuid" varchar DEFAULT NULL, INOUT "prescritionId" integer DEFAULT NULL, INOUT "isStandard" boolean DEFAULT NULL,
  INOUT "createDate" timestamp DEFAULT NULL) LANGUAGE plpgsql AS $$
BEGIN
  "prescritionGuid" := gen_random_uuid()::varchar; "createDate" := LOCALTIMESTAMP;
  "isStandard" := EXISTS (SELECT 1 FROM admin.rxrec t WHERE t.istemplate AND t.rxguid = template_guid);
  INSERT INTO admin.rxrec (rxguid, istemplate, isstandard, createdate, rxdate, drugname, descript, dispense, refills, dispenseaswritten, sigtext, notetext, provid, patid)
    SELECT "prescritionGuid", false, "isStandard", "createDate", rx_date, drug_name, description, dispense, refills, as_written, rx_sig, rx_note, provider_id, p.patid
    FROM admin.patient p WHERE p.patguid = patient_guid
    RETURNING rxid INTO "prescritionId";
  IF "prescritionId" IS NULL THEN RAISE EXCEPTION 'no patient with GUID %', patient_guid; END IF;
END $$;
-- (the delete goes through ExecuteStoredProc, the ODBC call escape, which psqlODBC sends as a SELECT: a function)
DO $$ BEGIN DROP PROCEDURE IF EXISTS admin.p_sp_deletepatientprescription(varchar, varchar); EXCEPTION WHEN wrong_object_type THEN NULL; END $$;
CREATE OR REPLACE FUNCTION admin.p_sp_deletepatientprescription(rx_guid varchar, prov_id varchar) RETURNS void LANGUAGE sql AS $$
  DELETE FROM admin.rxrec WHERE rxguid = rx_guid AND NOT istemplate $$;
-- Insurance estimates (042 InsEstimator): the patient's medical insureds, and the patients' insured links by position
-- (1 primary, 2 secondary) and kind (0 dental, 1 medical), as the estimator's PatInsuredLink query builds them.
ALTER TABLE admin.patient ADD COLUMN IF NOT EXISTS primmedinsuredid integer, ADD COLUMN IF NOT EXISTS secmedinsuredid integer;
CREATE OR REPLACE VIEW admin.v_insuredpatients AS
  SELECT p.patid AS patientid, p.guarid, i.insuredid, i.inspartyid, i.insplanid AS planid, CAST(1 AS smallint) AS position, CAST(0 AS smallint) AS instype
    FROM admin.patient p JOIN admin.insured i ON i.insuredid = p.priminsuredid WHERE p.priminsuredid <> 0
  UNION ALL SELECT p.patid, p.guarid, i.insuredid, i.inspartyid, i.insplanid, CAST(2 AS smallint), CAST(0 AS smallint)
    FROM admin.patient p JOIN admin.insured i ON i.insuredid = p.secinsuredid WHERE p.secinsuredid <> 0
  UNION ALL SELECT p.patid, p.guarid, i.insuredid, i.inspartyid, i.insplanid, CAST(1 AS smallint), CAST(1 AS smallint)
    FROM admin.patient p JOIN admin.insured i ON i.insuredid = p.primmedinsuredid WHERE p.primmedinsuredid <> 0
  UNION ALL SELECT p.patid, p.guarid, i.insuredid, i.inspartyid, i.insplanid, CAST(2 AS smallint), CAST(1 AS smallint)
    FROM admin.patient p JOIN admin.insured i ON i.insuredid = p.secmedinsuredid WHERE p.secmedinsuredid <> 0;
-- c-tree's DATEADD(unit, n, date), as the dialect proxy hands it on (the unit quoted): 188's statement aging buckets.
CREATE OR REPLACE FUNCTION admin.dateadd(unit varchar, n integer, d timestamp) RETURNS timestamp
  LANGUAGE sql IMMUTABLE AS $$ SELECT d + n * CAST('1 ' || unit AS interval) $$;
-- Billing statements (188 FindStatements): the guarantor's title and last visit.
ALTER TABLE admin.patient ADD COLUMN IF NOT EXISTS titleflag boolean, ADD COLUMN IF NOT EXISTS title varchar, ADD COLUMN IF NOT EXISTS lastvisitdate timestamp;
-- c-tree joins strings with +: 188's statement line item descriptions ('Dental Ins Pmt-(' + TO_CHAR(...) + ...).
DO $$ BEGIN CREATE OPERATOR admin.+ (LEFTARG = text, RIGHTARG = text, FUNCTION = textcat); EXCEPTION WHEN duplicate_function THEN NULL; END $$;
-- ---- issue 20: 224 BridaTo (WebSync): the practice's web account settings (WebRscRecord), and the patients'
-- online account requests, updated information and payments that WebSync downloads (WebRequestRecord,
-- WebupdateRecord, WebPaymentRecord) ----
ALTER TABLE admin.webrsc ADD COLUMN IF NOT EXISTS ccpaytype integer, ADD COLUMN IF NOT EXISTS checkpaytype integer, ADD COLUMN IF NOT EXISTS applypaymentagreement smallint, ADD COLUMN IF NOT EXISTS cccredittype integer, ADD COLUMN IF NOT EXISTS checkcredittype integer, ADD COLUMN IF NOT EXISTS merchantid varchar(64), ADD COLUMN IF NOT EXISTS automodifiedtimestamp timestamp;
CREATE TABLE IF NOT EXISTS admin.webrequest (webreqid integer PRIMARY KEY, requested timestamp, lastname varchar(32), firstname varchar(32), mi varchar(1), prefname varchar(32), street1 varchar(64), street2 varchar(64), city varchar(32), state varchar(2), zipcode varchar(10), emailaddr varchar(128), phone varchar(20), ssn varchar(11), username varchar(64), password varchar(64), identid integer, automodifiedtimestamp timestamp);
CREATE SEQUENCE IF NOT EXISTS admin.webrequest_webreqid_seq START 100000 OWNED BY admin.webrequest.webreqid; ALTER TABLE admin.webrequest ALTER COLUMN webreqid SET DEFAULT nextval('admin.webrequest_webreqid_seq');
CREATE TABLE IF NOT EXISTS admin.webupdate (webupdid integer PRIMARY KEY, newpatflag smallint, patid integer, submitted timestamp, updated integer, lastname varchar(32), firstname varchar(32), mi varchar(1), prefname varchar(32), title varchar(16), street1 varchar(64), street2 varchar(64), city varchar(32), state varchar(2), zipcode varchar(10), cityflag smallint, cityid varchar(16), emailaddr varchar(128), phone varchar(20), workphone varchar(20), workext varchar(10), fax varchar(20), pager varchar(20), otherphone varchar(20), empname varchar(64), empstreet1 varchar(64), empstreet2 varchar(64), empcity varchar(32), empzipcode varchar(10), empphone varchar(20), empflag smallint, empid integer, priminssubscriber varchar(64), priminscarrier varchar(64), secinssubscriber varchar(64), secinscarrier varchar(64), primmedinssubscriber varchar(64), primmedinscarrier varchar(64), secmedinssubscriber varchar(64), secmedinscarrier varchar(64), patalert smallint, note integer, noteflag smallint, empstate varchar(2), automodifiedtimestamp timestamp);
CREATE SEQUENCE IF NOT EXISTS admin.webupdate_webupdid_seq START 100000 OWNED BY admin.webupdate.webupdid; ALTER TABLE admin.webupdate ALTER COLUMN webupdid SET DEFAULT nextval('admin.webupdate_webupdid_seq');
CREATE TABLE IF NOT EXISTS admin.webpay (webpayid integer PRIMARY KEY, patid integer, approveddate timestamp, paymenttype smallint, name varchar(64), webpaynum varchar(32), checknum varchar(32), expiredate varchar(8), ccardtype varchar(16), status smallint, amt numeric(14,4), identid integer, paymentdata varchar, automodifiedtimestamp timestamp);
CREATE SEQUENCE IF NOT EXISTS admin.webpay_webpayid_seq START 100000 OWNED BY admin.webpay.webpayid; ALTER TABLE admin.webpay ALTER COLUMN webpayid SET DEFAULT nextval('admin.webpay_webpayid_seq');

-- ---- 172_RallatoRx: the patient's prescription list reads admin.erxmedicine through 018's eRxMedicineRecord, whose patient id is an
-- integer and DAW a boolean (the issue 6 block made them varchar and smallint first; 005's writes still bind to these). ----
DO $$ BEGIN
  IF (SELECT data_type FROM information_schema.columns WHERE table_schema = 'admin' AND table_name = 'erxmedicine' AND column_name = 'patid') <> 'integer' THEN
    ALTER TABLE admin.erxmedicine ALTER COLUMN patid TYPE integer USING patid::integer; END IF;
  IF (SELECT data_type FROM information_schema.columns WHERE table_schema = 'admin' AND table_name = 'erxmedicine' AND column_name = 'daw') <> 'boolean' THEN
    ALTER TABLE admin.erxmedicine ALTER COLUMN daw TYPE boolean USING daw <> 0; END IF;
END $$;
-- 224 BridaTo: a patient's web account as the account-request import links it (WebPatientRecord).
ALTER TABLE admin.webpatient ADD COLUMN IF NOT EXISTS patconsentdate timestamp, ADD COLUMN IF NOT EXISTS patsendemail boolean, ADD COLUMN IF NOT EXISTS patsendapptreminders smallint, ADD COLUMN IF NOT EXISTS patsendccreminders boolean, ADD COLUMN IF NOT EXISTS patsendbillstate boolean, ADD COLUMN IF NOT EXISTS patsendtp boolean, ADD COLUMN IF NOT EXISTS patsendappt boolean, ADD COLUMN IF NOT EXISTS patsendaccount boolean, ADD COLUMN IF NOT EXISTS patuseemail varchar(1), ADD COLUMN IF NOT EXISTS patsendref boolean, ADD COLUMN IF NOT EXISTS webrequestid integer;
-- The practice database's own identity (option General/DatabaseGUID), made once with the database: the Worldpay
-- settings keep their account tokens encrypted with it (147 GlobalWorldpaySettingsService).
INSERT INTO admin.options (optionsection, optionkey, optionvalue)
  SELECT 'General', 'DatabaseGUID', '{' || upper(CAST(gen_random_uuid() AS varchar)) || '}'
  WHERE NOT EXISTS (SELECT 1 FROM admin.options WHERE optionsection = 'General' AND optionkey = 'DatabaseGUID');
-- c-tree's date part functions MONTH(d), YEAR(d), DAYOFMONTH(d), as 026's submission history lists its months and days
-- (their result columns are named "month", "year", "dayofmonth" here, not after the call as in c-tree).
CREATE OR REPLACE FUNCTION admin.month(timestamp) RETURNS integer LANGUAGE sql IMMUTABLE AS 'SELECT CAST(EXTRACT(MONTH FROM $1) AS integer)';
CREATE OR REPLACE FUNCTION admin.year(timestamp) RETURNS integer LANGUAGE sql IMMUTABLE AS 'SELECT CAST(EXTRACT(YEAR FROM $1) AS integer)';
CREATE OR REPLACE FUNCTION admin.dayofmonth(timestamp) RETURNS integer LANGUAGE sql IMMUTABLE AS 'SELECT CAST(EXTRACT(DAY FROM $1) AS integer)';
-- A procedure code's texts are empty, not NULL, unless written so (the fee schedule report copies them into text cells).
ALTER TABLE admin.proccode ALTER COLUMN adacode SET DEFAULT '', ALTER COLUMN abbrevdescript SET DEFAULT '', ALTER COLUMN descript SET DEFAULT '';

-- ---- issue 26: 100_RallatoApptBookAPI (the health history notes dialog saves its four notes through these c-tree procedures) ----
-- Each "add" sets the note (admin.fullnotes: 2 appointment, 3 patient, 16 guarantor, 66 medical alert), each "delete" removes it.
CREATE OR REPLACE PROCEDURE admin.p_sp_addappointmentnote(_appt_id integer, _note_text varchar) LANGUAGE sql AS $$
  DELETE FROM admin.fullnotes WHERE notetype = 2 AND noteid = _appt_id;
  INSERT INTO admin.fullnotes (notetype, noteid, notedate, notetext) VALUES (2, _appt_id, LOCALTIMESTAMP, _note_text) $$;
CREATE OR REPLACE PROCEDURE admin.p_sp_deleteappointmentnote(_appt_id integer) LANGUAGE sql AS $$
  DELETE FROM admin.fullnotes WHERE notetype = 2 AND noteid = _appt_id $$;
CREATE OR REPLACE PROCEDURE admin.p_sp_addpatientnote(_patguid varchar, _note_text varchar) LANGUAGE sql AS $$
  DELETE FROM admin.fullnotes WHERE notetype = 3 AND noteid IN (SELECT patid FROM admin.patient WHERE patguid = _patguid);
  INSERT INTO admin.fullnotes (notetype, noteid, notedate, notetext) SELECT 3, patid, LOCALTIMESTAMP, _note_text FROM admin.patient WHERE patguid = _patguid $$;
CREATE OR REPLACE PROCEDURE admin.p_sp_deletepatientnote(_patguid varchar) LANGUAGE sql AS $$
  DELETE FROM admin.fullnotes WHERE notetype = 3 AND noteid IN (SELECT patid FROM admin.patient WHERE patguid = _patguid) $$;
CREATE OR REPLACE PROCEDURE admin.p_sp_addguarantornote(_guarguid varchar, _note_text varchar) LANGUAGE sql AS $$
  DELETE FROM admin.fullnotes WHERE notetype = 16 AND noteid IN (SELECT patid FROM admin.patient WHERE patguid = _guarguid);
  INSERT INTO admin.fullnotes (notetype, noteid, notedate, notetext) SELECT 16, patid, LOCALTIMESTAMP, _note_text FROM admin.patient WHERE patguid = _guarguid $$;
CREATE OR REPLACE PROCEDURE admin.p_sp_deleteguarantornote(_guarguid varchar) LANGUAGE sql AS $$
  DELETE FROM admin.fullnotes WHERE notetype = 16 AND noteid IN (SELECT patid FROM admin.patient WHERE patguid = _guarguid) $$;
CREATE OR REPLACE PROCEDURE admin.p_sp_addpatientmedicalnote(_patguid varchar, _note_text varchar) LANGUAGE sql AS $$
  DELETE FROM admin.fullnotes WHERE notetype = 66 AND noteid IN (SELECT patid FROM admin.patient WHERE patguid = _patguid);
  INSERT INTO admin.fullnotes (notetype, noteid, notedate, notetext) SELECT 66, patid, LOCALTIMESTAMP, _note_text FROM admin.patient WHERE patguid = _patguid $$;
CREATE OR REPLACE PROCEDURE admin.p_sp_deletepatientmedicalnote(_patguid varchar) LANGUAGE sql AS $$
  DELETE FROM admin.fullnotes WHERE notetype = 66 AND noteid IN (SELECT patid FROM admin.patient WHERE patguid = _patguid) $$;

-- ---- issue 31: 090_RallatoSecurity (ActiveDirectoryDao of 240): the practice's security rights catalogue that ----
-- admin.sp_getsecurityrights() lists (id = the EPermission value), and the users' account state joined to the staff.
CREATE TABLE IF NOT EXISTS admin.securityright (id integer PRIMARY KEY, name varchar(64), description varchar(128), category varchar(64));
CREATE OR REPLACE FUNCTION admin.sp_getsecurityrights() RETURNS TABLE (id integer, name varchar, description varchar, category varchar) LANGUAGE sql AS $$
  SELECT r.id, r.name, r.description, r.category FROM admin.securityright r ORDER BY r.id $$;
CREATE TABLE IF NOT EXISTS admin.userinfo (provid varchar(10) PRIMARY KEY, accountstate integer);
-- Every staff row carries its rights bits (a fixed binary field in the field's database); ProviderRecord.GetPermissions reads them.
ALTER TABLE admin.provider_view ALTER COLUMN perm SET DEFAULT decode(repeat('00', 128), 'hex');
-- ins_coverages: a carrier's (or a default coverage table's) coverage rows (CoverageRecord, 159).
CREATE TABLE IF NOT EXISTS admin.ins_coverages (coverageid integer, planid integer, beginproc varchar, endproc varchar, description varchar, copayamount numeric(14,4), coveragepercent integer, deductibletype integer, preauthreq smallint, outofnetworkflag smallint, automodifiedtimestamp timestamp);
CREATE SEQUENCE IF NOT EXISTS admin.ins_coverages_coverageid_seq START 100000 OWNED BY admin.ins_coverages.coverageid; ALTER TABLE admin.ins_coverages ALTER COLUMN coverageid SET DEFAULT nextval('admin.ins_coverages_coverageid_seq');
-- PatientRecord.MedAlertMask1/2 (063's conversion of the legacy medical alerts): one bit a FullDef row of type 2.
ALTER TABLE admin.patient ADD COLUMN IF NOT EXISTS medalertmask1 integer DEFAULT 0, ADD COLUMN IF NOT EXISTS medalertmask2 integer DEFAULT 0;
-- eDexContactRecord writes its contacts to admin.edex_contacts and reads them from admin.v_edexcontacts: the one is a view of the other.
CREATE OR REPLACE VIEW admin.edex_contacts AS SELECT * FROM admin.v_edexcontacts;
-- The eDex categories reserved for the health history's contacts (ECategoryReservedType 14-16).
INSERT INTO admin.edex_categories (description, reservetype, includeinsearches) SELECT d, r, true FROM (VALUES ('Emergency Contacts', 14), ('Pharmacies', 15), ('Primary Care Physicians', 16)) v(d, r) WHERE NOT EXISTS (SELECT 1 FROM admin.edex_categories c WHERE c.reservetype = v.r);
-- c-tree's grant catalog (115 ValtaNix's user-rights check): who may run which procedure ('g'/'y' grants).
CREATE TABLE IF NOT EXISTS admin.systabauth (grantee varchar(32), tbl varchar(64), exe varchar(1));
-- 135 Procedure Code List report: the diagnosis and medical (AMA CPT) cross-codes of the procedure codes.
ALTER TABLE admin.diagx ADD COLUMN IF NOT EXISTS diagxcodesource smallint;
CREATE TABLE IF NOT EXISTS admin.medcode (medcode varchar(16), medcodetype smallint, descript varchar(256));
CREATE TABLE IF NOT EXISTS admin.medxcode (medcode1 varchar(16), medcode2 varchar(16));
-- 175's patient archive: whether the patient is an insurance subscriber (PatientRecord.IsInsSubcriber)
ALTER TABLE admin.patient ADD COLUMN IF NOT EXISTS isinssubcriber boolean;
-- 175's patient archive marks the archived patient's web records (the web sync tables and the server's UTC clock)
CREATE TABLE IF NOT EXISTS admin.dbo_webpatient (idpatient integer, archivedate timestamp);
CREATE TABLE IF NOT EXISTS admin.dbo_webpatientguarantor (idpatient integer, archivedate timestamp);
CREATE OR REPLACE FUNCTION admin.getutcdate() RETURNS timestamp AS $$ SELECT (now() AT TIME ZONE 'utc')::timestamp $$ LANGUAGE sql;
-- ---- issue 27: 074_RallatoQuestionnaire: the patient's best time to call, which the questionnaires pre-fill (Rallato.POAssist Patient.BestTime).
ALTER TABLE admin.patient ADD COLUMN IF NOT EXISTS besttime varchar(20);
-- 077/079/156: the queue of received online payments that are not posted yet (168's OnlinePaymentDao).
CREATE TABLE IF NOT EXISTS admin.onlinepayment (id serial PRIMARY KEY, posprovider integer, transactionid varchar, transactiondate timestamp, transactionamount numeric(14,4), approvalnumber varchar, referencenumber varchar, cardtype varchar, lastfour varchar, rawtransactiondata varchar, patientid varchar, patientname varchar, paymenttype varchar, quickbillreferenceid varchar, quickbillsubmissionid varchar, sourcefield integer, note varchar, deliverytype varchar);
-- PatientRecord.PatientAlert (242's family edit sets the patient's alert flag: EPatientAlert).
ALTER TABLE admin.patient ADD COLUMN IF NOT EXISTS patalert smallint DEFAULT 0;
-- eDex's well-known contact categories (143 Filter, 136 EDexForm): a reserved category's id is its ECategoryReservedType (1-13); the patient categories' ids are the patient statuses they list.
INSERT INTO admin.edex_categories (contactcategoryid, description, reservetype, includeinsearches, imageindex, rgbvalue) SELECT r, d, r, r IN (1, 2, 3), r, -460545 FROM (VALUES (1, 'Active Patients'), (2, 'Non-Patients'), (3, 'Inactive Patients'), (4, 'Archived Patients'), (5, 'Employers'), (6, 'Insurance Carriers'), (7, 'Labs'), (8, 'Referred From'), (9, 'Staff'), (10, 'Providers'), (11, 'Deleted Contacts'), (12, 'Referred To'), (13, 'Referred By Patient')) v(r, d) WHERE NOT EXISTS (SELECT 1 FROM admin.edex_categories c WHERE c.reservetype = v.r);
-- 073's claims query (DataClaimManagerDao) joins the remittance's claim as eobClaim.rallatoClaimId: the same value as dtxclaimid.
ALTER TABLE admin.eobclaim ADD COLUMN IF NOT EXISTS rallatoclaimid integer GENERATED ALWAYS AS (dtxclaimid) STORED;

-- 230 Procedure Summary: a procedure code's condition flag is a BIT (the report's filter binds false).
DO $$ BEGIN IF (SELECT data_type FROM information_schema.columns WHERE table_schema = 'admin' AND table_name = 'proccode' AND column_name = 'condition') = 'smallint' THEN ALTER TABLE admin.proccode ALTER COLUMN condition TYPE boolean USING condition <> 0; END IF; END $$;
-- A patient's preferred name is empty, not NULL, unless written so (223's FormatName_LFMP reads its length).
ALTER TABLE admin.v_patient ALTER COLUMN preferred_name SET DEFAULT '';
ALTER TABLE admin.patient ALTER COLUMN prefname SET DEFAULT '';
-- c-tree's appointment delete (018's AppointmentRecord.Delete/Purge: mode 1 a delete, 0 a purge): the appointment,
-- its appointment-list row and its note go; both modes alike here.
-- A function, as the ODBC driver turns its call into a SELECT.
CREATE OR REPLACE FUNCTION admin.p_sp_deleteappointmentex(_apptid integer, _userid varchar, _mode integer) RETURNS void LANGUAGE sql AS $$
  DELETE FROM admin.fullnotes WHERE notetype = 2 AND noteid = _apptid;
  DELETE FROM admin.v_apptlist WHERE apptid = _apptid;
  DELETE FROM admin.v_appt WHERE appointment_id = _apptid;
  DELETE FROM admin.appt WHERE apptid = _apptid $$;
-- c-tree's patient balance (018's PatientBalanceRecord.GetBalance, by the guarantor's GUID): the guarantor's aging row.
CREATE OR REPLACE FUNCTION admin.sp_getpatientbalance(_patientguid varchar)
  RETURNS TABLE (patient_id integer, patient_guid varchar, balance_0_30_days numeric, balance_31_60_days numeric,
                 balance_61_90_days numeric, balance_91_plus_days numeric, last_payment_date timestamp, last_payment_amount numeric)
  LANGUAGE sql AS $$
  SELECT p.patid, p.patguid::varchar, COALESCE(a.aging0to30, 0), COALESCE(a.aging31to60, 0), COALESCE(a.aging61to90, 0),
         COALESCE(a.aging91plus, 0), COALESCE(a.lastpaydate, '0001-01-01')::timestamp, COALESCE(a.lastpayamt, 0)
  FROM admin.patient p JOIN admin.aging a ON a.guarid = p.patid WHERE p.patguid = _patientguid $$;

-- ---- issue 29: 202 (Continuing Care Statistics) compares provider ids by c-tree's LEN (length of a string). ----
CREATE OR REPLACE FUNCTION admin.len(s varchar) RETURNS integer LANGUAGE sql IMMUTABLE AS $$ SELECT length(s) $$;

-- ---- issue 29: 234 (Insurance Payment Summary) compares c-tree BIT columns with a number by != as well. ----
CREATE OR REPLACE FUNCTION admin.bit_ne(boolean, integer) RETURNS boolean LANGUAGE sql AS 'SELECT $1 <> ($2 <> 0)';
DO $$ BEGIN CREATE OPERATOR admin.<> (LEFTARG = boolean, RIGHTARG = integer, FUNCTION = admin.bit_ne); EXCEPTION WHEN duplicate_function THEN NULL; END $$;

-- ---- issue 28: 185 (Provider Aging) masks a patient's phone when the patient asked for no phone calls (EPrivacyFlag). ----
ALTER TABLE admin.patient ADD COLUMN IF NOT EXISTS privacyflags smallint;

-- ---- issue 29: the practice's default office hours (PracticeSchedule.GetDefaultPracticeSchedule: "call admin.sp_getPracticeSchedule( )"; 257, 261 and
-- the other schedule reports read them): one row, three open ranges a day; it starts as the code's own default week, Monday to Friday
-- 08:00-12:00 and 13:00-17:00. A CALL answers one row of the procedure's INOUT parameters. ----
CREATE TABLE IF NOT EXISTS admin.practiceschedule (practice_name varchar(64), sunday_start_time1 time, sunday_end_time1 time, sunday_start_time2 time, sunday_end_time2 time, sunday_start_time3 time, sunday_end_time3 time, monday_start_time1 time, monday_end_time1 time, monday_start_time2 time, monday_end_time2 time, monday_start_time3 time, monday_end_time3 time, tuesday_start_time1 time, tuesday_end_time1 time, tuesday_start_time2 time, tuesday_end_time2 time, tuesday_start_time3 time, tuesday_end_time3 time, wednesday_start_time1 time, wednesday_end_time1 time, wednesday_start_time2 time, wednesday_end_time2 time, wednesday_start_time3 time, wednesday_end_time3 time, thursday_start_time1 time, thursday_end_time1 time, thursday_start_time2 time, thursday_end_time2 time, thursday_start_time3 time, thursday_end_time3 time, friday_start_time1 time, friday_end_time1 time, friday_start_time2 time, friday_end_time2 time, friday_start_time3 time, friday_end_time3 time, saturday_start_time1 time, saturday_end_time1 time, saturday_start_time2 time, saturday_end_time2 time, saturday_start_time3 time, saturday_end_time3 time);
INSERT INTO admin.practiceschedule SELECT '', '00:00', '00:00', '00:00', '00:00', '00:00', '00:00', '08:00', '12:00', '13:00', '17:00', '00:00', '00:00', '08:00', '12:00', '13:00', '17:00', '00:00', '00:00', '08:00', '12:00', '13:00', '17:00', '00:00', '00:00', '08:00', '12:00', '13:00', '17:00', '00:00', '00:00', '08:00', '12:00', '13:00', '17:00', '00:00', '00:00', '00:00', '00:00', '00:00', '00:00', '00:00', '00:00' WHERE NOT EXISTS (SELECT 1 FROM admin.practiceschedule);
CREATE OR REPLACE PROCEDURE admin.sp_getpracticeschedule(INOUT practice_name varchar DEFAULT NULL, INOUT sunday_start_time1 time DEFAULT NULL, INOUT sunday_end_time1 time DEFAULT NULL, INOUT sunday_start_time2 time DEFAULT NULL, INOUT sunday_end_time2 time DEFAULT NULL, INOUT sunday_start_time3 time DEFAULT NULL, INOUT sunday_end_time3 time DEFAULT NULL, INOUT monday_start_time1 time DEFAULT NULL, INOUT monday_end_time1 time DEFAULT NULL, INOUT monday_start_time2 time DEFAULT NULL, INOUT monday_end_time2 time DEFAULT NULL, INOUT monday_start_time3 time DEFAULT NULL, INOUT monday_end_time3 time DEFAULT NULL, INOUT tuesday_start_time1 time DEFAULT NULL, INOUT tuesday_end_time1 time DEFAULT NULL, INOUT tuesday_start_time2 time DEFAULT NULL, INOUT tuesday_end_time2 time DEFAULT NULL, INOUT tuesday_start_time3 time DEFAULT NULL, INOUT tuesday_end_time3 time DEFAULT NULL, INOUT wednesday_start_time1 time DEFAULT NULL, INOUT wednesday_end_time1 time DEFAULT NULL, INOUT wednesday_start_time2 time DEFAULT NULL, INOUT wednesday_end_time2 time DEFAULT NULL, INOUT wednesday_start_time3 time DEFAULT NULL, INOUT wednesday_end_time3 time DEFAULT NULL, INOUT thursday_start_time1 time DEFAULT NULL, INOUT thursday_end_time1 time DEFAULT NULL, INOUT thursday_start_time2 time DEFAULT NULL, INOUT thursday_end_time2 time DEFAULT NULL, INOUT thursday_start_time3 time DEFAULT NULL, INOUT thursday_end_time3 time DEFAULT NULL, INOUT friday_start_time1 time DEFAULT NULL, INOUT friday_end_time1 time DEFAULT NULL, INOUT friday_start_time2 time DEFAULT NULL, INOUT friday_end_time2 time DEFAULT NULL, INOUT friday_start_time3 time DEFAULT NULL, INOUT friday_end_time3 time DEFAULT NULL, INOUT saturday_start_time1 time DEFAULT NULL, INOUT saturday_end_time1 time DEFAULT NULL, INOUT saturday_start_time2 time DEFAULT NULL, INOUT saturday_end_time2 time DEFAULT NULL, INOUT saturday_start_time3 time DEFAULT NULL, INOUT saturday_end_time3 time DEFAULT NULL)
  LANGUAGE plpgsql AS $$ BEGIN SELECT s.practice_name, s.sunday_start_time1, s.sunday_end_time1, s.sunday_start_time2, s.sunday_end_time2, s.sunday_start_time3, s.sunday_end_time3, s.monday_start_time1, s.monday_end_time1, s.monday_start_time2, s.monday_end_time2, s.monday_start_time3, s.monday_end_time3, s.tuesday_start_time1, s.tuesday_end_time1, s.tuesday_start_time2, s.tuesday_end_time2, s.tuesday_start_time3, s.tuesday_end_time3, s.wednesday_start_time1, s.wednesday_end_time1, s.wednesday_start_time2, s.wednesday_end_time2, s.wednesday_start_time3, s.wednesday_end_time3, s.thursday_start_time1, s.thursday_end_time1, s.thursday_start_time2, s.thursday_end_time2, s.thursday_start_time3, s.thursday_end_time3, s.friday_start_time1, s.friday_end_time1, s.friday_start_time2, s.friday_end_time2, s.friday_start_time3, s.friday_end_time3, s.saturday_start_time1, s.saturday_end_time1, s.saturday_start_time2, s.saturday_end_time2, s.saturday_start_time3, s.saturday_end_time3 INTO practice_name, sunday_start_time1, sunday_end_time1, sunday_start_time2, sunday_end_time2, sunday_start_time3, sunday_end_time3, monday_start_time1, monday_end_time1, monday_start_time2, monday_end_time2, monday_start_time3, monday_end_time3, tuesday_start_time1, tuesday_end_time1, tuesday_start_time2, tuesday_end_time2, tuesday_start_time3, tuesday_end_time3, wednesday_start_time1, wednesday_end_time1, wednesday_start_time2, wednesday_end_time2, wednesday_start_time3, wednesday_end_time3, thursday_start_time1, thursday_end_time1, thursday_start_time2, thursday_end_time2, thursday_start_time3, thursday_end_time3, friday_start_time1, friday_end_time1, friday_start_time2, friday_end_time2, friday_start_time3, friday_end_time3, saturday_start_time1, saturday_end_time1, saturday_start_time2, saturday_end_time2, saturday_start_time3, saturday_end_time3 FROM admin.practiceschedule s LIMIT 1; END $$;

-- ---- issue 28: 190 (New Patient Summary) filters the new patients' ledger on the joined patient's FirstVisitDate, the first visit (firstvisit) under the name that its given SQL uses. ----
ALTER TABLE admin.patient ADD COLUMN IF NOT EXISTS firstvisitdate timestamp GENERATED ALWAYS AS (firstvisit) STORED;

-- ---- issue 33: 161 (Appointment List) deletes, breaks, pinboards and sets the status of appointments through these
-- stored procedures (functions, as the ODBC driver turns their calls into SELECTs): the appointment and its
-- list row. Broken is isbroken with status 100 (018's ApptListViewRecord type rules); the status's name is its
-- RsStatus definition (admin.fulldef deftype 7), '^' first, as the list row keeps it. ----
CREATE OR REPLACE FUNCTION admin.sp_deleteappointment(_apptid integer, _userid varchar) RETURNS void LANGUAGE sql AS $$
  DELETE FROM admin.fullnotes WHERE notetype = 2 AND noteid = _apptid;
  DELETE FROM admin.v_apptlist WHERE apptid = _apptid;
  DELETE FROM admin.v_appt WHERE appointment_id = _apptid;
  DELETE FROM admin.appt WHERE apptid = _apptid $$;
CREATE OR REPLACE FUNCTION admin.sp_breakappointment(_apptid integer, _userid varchar) RETURNS void LANGUAGE sql AS $$
  UPDATE admin.v_apptlist SET isbroken = true, onpinboard = false, statusid = 100, brokendate = LOCALTIMESTAMP WHERE apptid = _apptid $$;
CREATE OR REPLACE FUNCTION admin.p_sp_pinboardappointment(_apptid integer, _userid varchar) RETURNS void LANGUAGE sql AS $$
  UPDATE admin.v_apptlist SET onpinboard = true WHERE apptid = _apptid $$;
CREATE OR REPLACE FUNCTION admin.p_sp_editpatientappointment(_data varchar, _apptnote varchar, _isnewappt boolean) RETURNS void LANGUAGE sql AS $$
  UPDATE admin.v_apptlist l SET statusid = s.id,
         status = COALESCE((SELECT d.descript FROM admin.fulldef d WHERE d.deftype = 7 AND d.defid = s.id), l.status)
  FROM (SELECT (xpath('/Appt_Rec/ApptId/text()', _data::xml))[1]::text::integer AS apptid,
               (xpath('/Appt_Rec/Status/text()', _data::xml))[1]::text::integer AS id) s
  WHERE l.apptid = s.apptid $$;
-- 242 FamilyEdit: the queue of imported online payments whose patient reference a family edit points at the new guarantor.
CREATE TABLE IF NOT EXISTS admin.onlinepaymentqueue (patientid varchar(64), patientname varchar(64));
-- 242 FamilyEdit: admin.v_patient stands in for the view over the patients, so a patient moved to another family
-- (admin.patient.guarid) is listed under that family there too.
CREATE OR REPLACE FUNCTION admin.v_patient_follow_guarantor() RETURNS trigger LANGUAGE plpgsql AS $$
BEGIN UPDATE admin.v_patient SET guar_id = NEW.guarid WHERE patient_id = NEW.patid; RETURN NEW; END $$;
CREATE OR REPLACE TRIGGER v_patient_follow_guarantor AFTER UPDATE OF guarid ON admin.patient FOR EACH ROW EXECUTE FUNCTION admin.v_patient_follow_guarantor();

-- ---- issue 29: 058 (Daily Huddle): a provider's default week and dated exceptions (Rallato.PORep.Practice.ProviderSchedule,
-- ProviderScheduleException), the practice's dated exceptions (PracticeScheduleException: "call admin.sp_getpracticeschedexceptions(?, ?)";
-- a CALL answers one row of the procedure's INOUT parameters, the first exception in the range, NULLs for none), the appointment
-- book's day notes (AppointmentDayNote), and the patient's work extension, consent date and missed appointments. ----
CREATE TABLE IF NOT EXISTS admin.providerschedule (provider_id varchar(10), practice_name varchar(64), sunday_start_time1 time, sunday_end_time1 time, sunday_start_time2 time, sunday_end_time2 time, sunday_start_time3 time, sunday_end_time3 time, monday_start_time1 time, monday_end_time1 time, monday_start_time2 time, monday_end_time2 time, monday_start_time3 time, monday_end_time3 time, tuesday_start_time1 time, tuesday_end_time1 time, tuesday_start_time2 time, tuesday_end_time2 time, tuesday_start_time3 time, tuesday_end_time3 time, wednesday_start_time1 time, wednesday_end_time1 time, wednesday_start_time2 time, wednesday_end_time2 time, wednesday_start_time3 time, wednesday_end_time3 time, thursday_start_time1 time, thursday_end_time1 time, thursday_start_time2 time, thursday_end_time2 time, thursday_start_time3 time, thursday_end_time3 time, friday_start_time1 time, friday_end_time1 time, friday_start_time2 time, friday_end_time2 time, friday_start_time3 time, friday_end_time3 time, saturday_start_time1 time, saturday_end_time1 time, saturday_start_time2 time, saturday_end_time2 time, saturday_start_time3 time, saturday_end_time3 time);
CREATE TABLE IF NOT EXISTS admin.providerschedexception (provider_id varchar(10), practice_name varchar(64), sched_exception_date timestamp, closed_flag smallint, start_time1 time, end_time1 time, start_time2 time, end_time2 time, start_time3 time, end_time3 time);
CREATE TABLE IF NOT EXISTS admin.practiceschedexception (practice_name varchar(64), sched_exception_date timestamp, closed_flag smallint, start_time1 time, end_time1 time, start_time2 time, end_time2 time, start_time3 time, end_time3 time);
CREATE OR REPLACE PROCEDURE admin.sp_getpracticeschedexceptions(_startdate timestamp, _enddate timestamp, INOUT practice_name varchar DEFAULT NULL, INOUT sched_exception_date timestamp DEFAULT NULL, INOUT closed_flag smallint DEFAULT NULL, INOUT start_time1 time DEFAULT NULL, INOUT end_time1 time DEFAULT NULL, INOUT start_time2 time DEFAULT NULL, INOUT end_time2 time DEFAULT NULL, INOUT start_time3 time DEFAULT NULL, INOUT end_time3 time DEFAULT NULL)
  LANGUAGE plpgsql AS $$ BEGIN SELECT e.practice_name, e.sched_exception_date, e.closed_flag, e.start_time1, e.end_time1, e.start_time2, e.end_time2, e.start_time3, e.end_time3 INTO practice_name, sched_exception_date, closed_flag, start_time1, end_time1, start_time2, end_time2, start_time3, end_time3 FROM admin.practiceschedexception e
  WHERE e.sched_exception_date BETWEEN _startdate AND _enddate ORDER BY e.sched_exception_date LIMIT 1; END $$;
CREATE TABLE IF NOT EXISTS admin.apptdaynote (notedate timestamp, notetext varchar);
ALTER TABLE admin.patient ADD COLUMN IF NOT EXISTS workext varchar(10), ADD COLUMN IF NOT EXISTS consentdate timestamp, ADD COLUMN IF NOT EXISTS missedappt smallint, ADD COLUMN IF NOT EXISTS lastmissedappt timestamp;

-- ---- issue 29: c-tree's LAST_DAY(date), the last day of the date's month (058's production data, 018's
-- PostDatedChequeRecord: "proc.procdate > (SELECT LAST_DAY(proc.InvalidAsOfFlagsTpDate))"). ----
CREATE OR REPLACE FUNCTION admin.last_day(d timestamp) RETURNS timestamp LANGUAGE sql IMMUTABLE AS $$
  SELECT (date_trunc('month', d) + interval '1 month - 1 day')::date::timestamp $$;

-- admin.add_definition (the server's stored procedure behind PORep's DefSaver): adds a definition (admin.fulldef) of a
-- type with the next free id of that type and hands the id back (questionnaire categories, 277's category setup).
CREATE OR REPLACE FUNCTION admin.add_definition(def_type smallint, descript varchar, OUT newid integer) LANGUAGE plpgsql AS $$
BEGIN
  newid := COALESCE((SELECT max(d.defid) FROM admin.fulldef d WHERE d.deftype = def_type), 0) + 1;
  INSERT INTO admin.fulldef (deftype, defid, descript) VALUES (def_type, newid, descript);
END $$;
-- The appointment reasons' procedure code (262's CDT update: PORep's DefAppointmentReasonRecord, FullDef deftype 5). ----
ALTER TABLE admin.fulldef ADD COLUMN IF NOT EXISTS adacode varchar;

-- ---- issue 41: the c-tree server's stored procedures that built code calls, in their plainest form. A name called
-- through ExecuteStoredProc (the ODBC call escape, which psqlODBC sends as a SELECT) is a function; one called as
-- "call ..." text is a procedure, whose INOUT parameters come back as its one row. xml_value reads an element of
-- the XML that the records send (Appt_Rec, ProcLog, NEWPAT_Rec). ----
CREATE OR REPLACE FUNCTION admin.xml_value(doc varchar, name varchar) RETURNS varchar LANGUAGE sql IMMUTABLE AS $$
  SELECT NULLIF((xpath('/*/' || name || '/text()', doc::xml))[1]::text, '') $$;
-- An appointment from its Appt_Rec XML (018's AppointmentRecord and v_Appointment): the appointment, its procedure
-- codes, its note (fullnotes type 2), the appointment list row (161) and the v_appt row (223) hand back its new id.
CREATE OR REPLACE FUNCTION admin.add_appointment(_xml varchar, _note varchar, _npaddr integer) RETURNS integer LANGUAGE plpgsql AS $$
DECLARE id integer := GREATEST(nextval('admin.appt_apptid_seq'), (SELECT max(a.apptid) + 1 FROM admin.appt a)); i integer := 0; code xml;
BEGIN
  INSERT INTO admin.appt (apptid, apptdate, opid, provid, addlprov, staffid, otherid, apptbrokenclass, patid, patname, phone, apptlen, amt, brokendate,
      apptflag, apptreason, timehr, timemin, status, appttype, newpataddrid, autoupdatecc, setamt, refbytype, labcaseappt, refid, apptclass,
      pinboard, workstationid, orgdate, orgtimehr, orgtimemin, isnewpatient, createdbyuserid, createdate, modifieddate, pattern)
  SELECT id, admin.xml_value(_xml, 'ApptDate')::timestamp, admin.xml_value(_xml, 'OpId'), admin.xml_value(_xml, 'ProviderId'),
      admin.xml_value(_xml, 'AddlProv'), admin.xml_value(_xml, 'StaffId'), COALESCE(admin.xml_value(_xml, 'OtherId')::smallint, 0),
      COALESCE(admin.xml_value(_xml, 'ApptBrokenClass')::smallint, 0), COALESCE(admin.xml_value(_xml, 'PatientId')::integer, 0),
      admin.xml_value(_xml, 'PatientName'), admin.xml_value(_xml, 'Phone'), admin.xml_value(_xml, 'ApptLength')::smallint,
      COALESCE(admin.xml_value(_xml, 'Amount')::numeric, 0), admin.xml_value(_xml, 'BrokenDate')::timestamp,
      COALESCE(admin.xml_value(_xml, 'ApptFlag')::smallint, 0), admin.xml_value(_xml, 'ApptReason'), admin.xml_value(_xml, 'TimeHr')::smallint,
      admin.xml_value(_xml, 'TimeMin')::smallint, COALESCE(admin.xml_value(_xml, 'Status')::smallint, 0), COALESCE(admin.xml_value(_xml, 'ApptType')::smallint, 0),
      COALESCE(_npaddr, admin.xml_value(_xml, 'NewPatAddrId')::integer, 0), COALESCE(admin.xml_value(_xml, 'AutoUpdateCC')::smallint, 0),
      COALESCE(admin.xml_value(_xml, 'SetAmount')::smallint, 0), COALESCE(admin.xml_value(_xml, 'RefByType')::smallint, 0),
      COALESCE(admin.xml_value(_xml, 'LabCaseAppt')::boolean, false), COALESCE(admin.xml_value(_xml, 'RefId')::integer, 0),
      COALESCE(admin.xml_value(_xml, 'ApptClass')::smallint, 0), COALESCE(admin.xml_value(_xml, 'Pinboard')::smallint, 0),
      COALESCE(admin.xml_value(_xml, 'WorkstationId')::smallint, 0), admin.xml_value(_xml, 'OrgDate')::timestamp,
      COALESCE(admin.xml_value(_xml, 'OrgTimeHr')::smallint, 0), COALESCE(admin.xml_value(_xml, 'OrgTimeMin')::smallint, 0),
      _npaddr IS NOT NULL OR COALESCE(admin.xml_value(_xml, 'IsNewPatient')::boolean, false), admin.xml_value(_xml, 'CreatedByUserId'),
      LOCALTIMESTAMP, LOCALTIMESTAMP, decode(admin.xml_value(_xml, 'ApptPattern'), 'hex');
  FOREACH code IN ARRAY xpath('/*/ProcCodeList/ProcCode', _xml::xml) LOOP
    i := i + 1;
    EXIT WHEN i > 20;
    EXECUTE format('UPDATE admin.appt SET codeid%s = $1, codetype%s = $2 WHERE apptid = $3', i, i)
      USING (xpath('/ProcCode/text()', code))[1]::text::integer, COALESCE((xpath('/ProcCode/@PType', code))[1]::text::integer, 0), id;
  END LOOP;
  IF _note IS NOT NULL THEN INSERT INTO admin.fullnotes (notetype, noteid, notedate, notetext) VALUES (2, id, LOCALTIMESTAMP, _note); END IF;
  INSERT INTO admin.v_apptlist (apptid, apptdate, timehr, timemin, apptlen, provid, opid, staffid, addlprov, apptreason, amt, patid, patname,
      phone, lastname, firstname, guarid, statusid, status, isnewpatient, newpataddrid, isbroken, onpinboard, createdate, createdbyuserid)
  SELECT a.apptid, a.apptdate, a.timehr, a.timemin, a.apptlen, a.provid, a.opid, a.staffid, a.addlprov, a.apptreason, a.amt, a.patid, a.patname,
      a.phone, p.lastname, p.firstname, p.guarid, a.status, (SELECT d.descript FROM admin.fulldef d WHERE d.deftype = 7 AND d.defid = a.status),
      a.isnewpatient, a.newpataddrid, false, a.pinboard <> 0, a.createdate, a.createdbyuserid
  FROM admin.appt a LEFT JOIN admin.patient p ON p.patid = a.patid WHERE a.apptid = id;
  INSERT INTO admin.v_appt (appointment_id, appointment_date, operatory_id, provider_id, addtnl_provider_id, staff_id, patient_id, patient_guid,
      patient_name, patient_phone, length, reason, start_hour, start_minute, status_id, production_type, amount, newpatient_addressid,
      lab_case_appt, ref_id, onpinboard, broken, create_date, created_by_user, modified_date, modified_time_stamp)
  SELECT a.apptid, a.apptdate, a.opid, a.provid, a.addlprov, a.staffid, a.patid, v.patient_guid, a.patname, a.phone, a.apptlen, a.apptreason,
      a.timehr, a.timemin, a.status, a.appttype, a.amt, a.newpataddrid, a.labcaseappt, a.refid, a.pinboard <> 0, false, a.createdate,
      a.createdbyuserid, a.modifieddate, LOCALTIMESTAMP
  FROM admin.appt a LEFT JOIN admin.v_patient v ON v.patient_id = a.patid WHERE a.apptid = id;
  RETURN id;
END $$;
CREATE OR REPLACE PROCEDURE admin.p_sp_addpatientappointment(_apptxml varchar, _apptnote varchar, INOUT apptid integer DEFAULT NULL) LANGUAGE plpgsql AS $$
BEGIN apptid := admin.add_appointment(_apptxml, _apptnote, NULL); END $$;
-- A new patient's appointment (no patient yet): the new patient's name, phone and address (admin.address) go with it.
CREATE OR REPLACE PROCEDURE admin.p_sp_addnewpatientappointment(_npinfo varchar, _apptxml varchar, _apptnote varchar, INOUT apptid integer DEFAULT NULL)
  LANGUAGE plpgsql AS $$
DECLARE addr integer;
BEGIN
  INSERT INTO admin.address (street1, street2, city, state, zipcode, phone) VALUES (admin.xml_value(_npinfo, 'Street1'), admin.xml_value(_npinfo, 'Street2'),
    admin.xml_value(_npinfo, 'City'), admin.xml_value(_npinfo, 'ST'), admin.xml_value(_npinfo, 'Zip'), admin.xml_value(_npinfo, 'HPhone')) RETURNING addrid INTO addr;
  apptid := admin.add_appointment(_apptxml, _apptnote, addr);
  UPDATE admin.appt SET patname = COALESCE(patname, admin.xml_value(_npinfo, 'LName') || ', ' || admin.xml_value(_npinfo, 'FName')),
    phone = COALESCE(phone, admin.xml_value(_npinfo, 'HPhone')) WHERE appt.apptid = p_sp_addnewpatientappointment.apptid;
  UPDATE admin.v_apptlist SET patname = a.patname, phone = a.phone, lastname = admin.xml_value(_npinfo, 'LName'), firstname = admin.xml_value(_npinfo, 'FName')
    FROM admin.appt a WHERE a.apptid = p_sp_addnewpatientappointment.apptid AND v_apptlist.apptid = a.apptid;
  UPDATE admin.v_appt SET patient_name = a.patname, patient_phone = a.phone FROM admin.appt a WHERE a.apptid = p_sp_addnewpatientappointment.apptid AND v_appt.appointment_id = a.apptid;
END $$;
-- Breaking an appointment (018's AppointmentRecord.Break): broken now, off the pinboard, status 100 in the list, as sp_breakappointment.
CREATE OR REPLACE FUNCTION admin.p_sp_breakappointment(_apptid integer, _userid varchar) RETURNS void LANGUAGE sql AS $$
  UPDATE admin.appt SET brokendate = LOCALTIMESTAMP, pinboard = 0, modifieddate = LOCALTIMESTAMP WHERE apptid = _apptid;
  UPDATE admin.v_appt SET broken = true, broken_date = LOCALTIMESTAMP, onpinboard = false, modified_time_stamp = LOCALTIMESTAMP WHERE appointment_id = _apptid;
  SELECT admin.sp_breakappointment(_apptid, _userid) $$;
-- 223's appointment status (ValtaNix): an unknown appointment answers c-tree's error 51601, which the caller reads.
CREATE OR REPLACE PROCEDURE admin.sp_setappointmentstatus(_apptid integer, _statusid integer) LANGUAGE plpgsql AS $$
BEGIN
  UPDATE admin.appt SET status = _statusid, modifieddate = LOCALTIMESTAMP WHERE apptid = _apptid;
  IF NOT FOUND THEN RAISE EXCEPTION 'no appointment % - 51601', _apptid; END IF;
  UPDATE admin.v_appt SET status_id = _statusid, modified_time_stamp = LOCALTIMESTAMP WHERE appointment_id = _apptid;
  UPDATE admin.v_apptlist l SET statusid = _statusid, status = COALESCE((SELECT d.descript FROM admin.fulldef d WHERE d.deftype = 7 AND d.defid = _statusid), l.status)
    WHERE l.apptid = _apptid;
END $$;
-- The patient's next appointment from today (v_appt); apptid 0 and the least date when there is none.
CREATE OR REPLACE PROCEDURE admin.sp_getpatientnextapptdatetime(_patientguid varchar, INOUT apptid integer DEFAULT NULL, INOUT next_appointment_date timestamp DEFAULT NULL,
  INOUT time_hour smallint DEFAULT NULL, INOUT time_minute smallint DEFAULT NULL) LANGUAGE plpgsql AS $$
BEGIN
  SELECT a.appointment_id, date_trunc('day', a.appointment_date), a.start_hour, a.start_minute INTO apptid, next_appointment_date, time_hour, time_minute
  FROM admin.v_appt a JOIN admin.v_patient p ON p.patient_id = a.patient_id
  WHERE p.patient_guid = _patientguid AND a.appointment_date >= CURRENT_DATE AND NOT COALESCE(a.broken, false)
  ORDER BY a.appointment_date, a.start_hour, a.start_minute LIMIT 1;
  apptid := COALESCE(apptid, 0); next_appointment_date := COALESCE(next_appointment_date, '0001-01-01');
  time_hour := COALESCE(time_hour, 0); time_minute := COALESCE(time_minute, 0);
END $$;
-- The appointment history (278's AppointmentHistoryDlgWrap): a copy of the appointment as it is now, or the row given, as the parent's last row.
CREATE OR REPLACE FUNCTION admin.p_sp_updateappthistdtx(_apptid integer, _usrid varchar) RETURNS void LANGUAGE sql AS $$
  UPDATE admin.appthist SET lastflag = 0 WHERE parentapptid = _apptid;
  INSERT INTO admin.appthist (parentapptid, modifieddate, modifiedtime, patid, userid, provid, opid, staffid, apptreason, apptlen, status, schedflag, appttype,
      apptdate, timehr, timemin, labcaseappt, notechange, createflag, lastflag, deletedflag, createddate, createduserid, note)
  SELECT a.apptid, CURRENT_DATE, CAST(EXTRACT(EPOCH FROM LOCALTIME) AS integer), a.patid, _usrid, a.provid, a.opid, a.staffid, a.apptreason, a.apptlen,
      a.status::varchar, 0, a.appttype::varchar, a.apptdate, a.timehr, a.timemin, a.labcaseappt, 0,
      CASE WHEN EXISTS (SELECT 1 FROM admin.appthist h WHERE h.parentapptid = _apptid) THEN 0 ELSE 1 END, 1, 0, a.createdate, a.createdbyuserid,
      (SELECT n.notetext FROM admin.fullnotes n WHERE n.notetype = 2 AND n.noteid = a.apptid)
  FROM admin.appt a WHERE a.apptid = _apptid $$;
CREATE OR REPLACE FUNCTION admin.p_sp_updateappthistex(_parentapptid integer, _patid integer, _userid varchar, _provid varchar, _opid varchar, _staffid varchar,
  _apptreason varchar, _apptlen smallint, _status smallint, _scheduleflag smallint, _appttype smallint, _apptdate timestamp, _timehr smallint, _timemin smallint,
  _labcaseappt smallint, _createddate timestamp, _createdbyuserid varchar, _note varchar) RETURNS void LANGUAGE sql AS $$
  UPDATE admin.appthist SET lastflag = 0 WHERE parentapptid = _parentapptid;
  INSERT INTO admin.appthist (parentapptid, modifieddate, modifiedtime, patid, userid, provid, opid, staffid, apptreason, apptlen, status, schedflag, appttype,
      apptdate, timehr, timemin, labcaseappt, notechange, createflag, lastflag, deletedflag, createddate, createduserid, note)
  VALUES (_parentapptid, CURRENT_DATE, CAST(EXTRACT(EPOCH FROM LOCALTIME) AS integer), _patid, _userid, _provid, _opid, _staffid, _apptreason, _apptlen,
      _status::varchar, _scheduleflag, _appttype::varchar, _apptdate, _timehr, _timemin, _labcaseappt <> 0, 0,
      CASE WHEN EXISTS (SELECT 1 FROM admin.appthist h WHERE h.parentapptid = _parentapptid) THEN 0 ELSE 1 END, 1, 0, _createddate, _createdbyuserid, _note) $$;
-- An appointment book event (100's purge): the event, or with deleteSeries 1 every event of its series.
CREATE OR REPLACE PROCEDURE admin.p_sp_deleteevent(_eventid integer, _deleteseries integer) LANGUAGE sql AS $$
  DELETE FROM admin.apptevent WHERE appteventrecid = _eventid
     OR (_deleteseries = 1 AND eventseriesid <> 0 AND eventseriesid = (SELECT e.eventseriesid FROM admin.apptevent e WHERE e.appteventrecid = _eventid)) $$;
-- The patient's note (fullnotes type 3, PatientNoteRecord) with the text appended on a line of its own.
CREATE OR REPLACE PROCEDURE admin.sp_appendpatientnote(_patientguid varchar, _text varchar) LANGUAGE plpgsql AS $$
DECLARE id integer := (SELECT v.patient_id FROM admin.v_patient v WHERE v.patient_guid = _patientguid);
BEGIN
  IF id IS NULL THEN RAISE EXCEPTION 'no patient %', _patientguid; END IF;
  UPDATE admin.fullnotes SET notetext = notetext || chr(13) || chr(10) || _text WHERE notetype = 3 AND noteid = id;
  IF NOT FOUND THEN INSERT INTO admin.fullnotes (notetype, noteid, notedate, notetext) VALUES (3, id, LOCALTIMESTAMP, _text); END IF;
END $$;
-- An office journal entry of the patient (018's ContactRecord: admin.contact, its note fullnotes type 49).
CREATE OR REPLACE PROCEDURE admin.sp_addpatientofficejournal(_patientguid varchar, _type integer, _provid varchar, _date varchar, _time varchar, _title varchar, _note varchar)
  LANGUAGE plpgsql AS $$
DECLARE id integer;
BEGIN
  INSERT INTO admin.contact (contactdate, contacttime, patid, provid, title, contacttype, provtype, datatype, refid)
    SELECT _date::timestamp, CAST(EXTRACT(EPOCH FROM _time::time) AS integer), v.patient_id, _provid, _title, _type, 0, 0, 0
    FROM admin.v_patient v WHERE v.patient_guid = _patientguid RETURNING contactid INTO id;
  IF id IS NULL THEN RAISE EXCEPTION 'no patient %', _patientguid; END IF;
  IF COALESCE(_note, '') <> '' THEN INSERT INTO admin.fullnotes (notetype, noteid, notedate, notetext) VALUES (49, id, LOCALTIMESTAMP, _note); END IF;
END $$;
-- A family's adjustment (018's AdjustmentRecord.Insert, ProcLog XML): the adjustment row (class 2); answers its id.
CREATE OR REPLACE PROCEDURE admin.p_sp_addtransaction(_xml varchar, INOUT adjustmentid integer DEFAULT NULL) LANGUAGE plpgsql AS $$
BEGIN
  INSERT INTO admin.adjustment_view (patid, guarid, claimid, adjustmentdate, adjustmentclass, payadjustpatid, adjustmentorder, provid, history, amt, createdate, isdorrorix, surfm)
  SELECT p, (SELECT g.guarid FROM admin.patient g WHERE g.patid = p), COALESCE(admin.xml_value(_xml, 'ClaimId')::integer, 0), admin.xml_value(_xml, 'procDate')::timestamp,
      2, COALESCE(admin.xml_value(_xml, 'ProccodeId')::integer, 0), admin.xml_value(_xml, 'ProcLogOrder')::smallint, admin.xml_value(_xml, 'Provid'), false,
      admin.xml_value(_xml, 'Amt')::numeric, LOCALTIMESTAMP, COALESCE(admin.xml_value(_xml, 'isdorrorix')::boolean, false), COALESCE(admin.xml_value(_xml, 'surfm')::boolean::integer, 0)
  FROM (SELECT admin.xml_value(_xml, 'PatId')::integer AS p) x
  RETURNING adjustment_view.adjustmentid INTO adjustmentid;
END $$;
-- A payment's change and removal (018's PaymentRecord with its stored procedure; the payments are ledger rows, admin.payment_view).
CREATE OR REPLACE FUNCTION admin.p_sp_editpayment(_data varchar, _note varchar, _executinguser varchar) RETURNS void LANGUAGE sql AS $$
  UPDATE admin.fullproclog SET patid = admin.xml_value(_data, 'patid')::integer, guarid = admin.xml_value(_data, 'guarid')::integer,
      proccodeid = admin.xml_value(_data, 'proccodeid')::integer, amt = admin.xml_value(_data, 'amt')::numeric, provid = admin.xml_value(_data, 'provid'),
      procdate = admin.xml_value(_data, 'procdate')::timestamp, history = admin.xml_value(_data, 'history')::boolean, checknum = admin.xml_value(_data, 'checknum'),
      appliedtopa = admin.xml_value(_data, 'appliedtopa')::boolean, surfacestring = convert_to(COALESCE(admin.xml_value(_data, 'surfacestring'), ''), 'UTF8'),
      proclogorder = admin.xml_value(_data, 'proclogorder')::smallint, automodifiedtimestamp = LOCALTIMESTAMP
  WHERE procid = admin.xml_value(_data, 'procid')::integer;
  DELETE FROM admin.fullnotes WHERE notetype = 1 AND noteid = admin.xml_value(_data, 'procid')::integer AND _note = '';
  UPDATE admin.fullnotes SET notetext = _note WHERE notetype = 1 AND noteid = admin.xml_value(_data, 'procid')::integer AND _note <> '';
  INSERT INTO admin.fullnotes (notetype, noteid, notedate, notetext) SELECT 1, admin.xml_value(_data, 'procid')::integer, LOCALTIMESTAMP, _note
    WHERE _note <> '' AND NOT EXISTS (SELECT 1 FROM admin.fullnotes n WHERE n.notetype = 1 AND n.noteid = admin.xml_value(_data, 'procid')::integer) $$;
CREATE OR REPLACE FUNCTION admin.p_sp_deletepayment(_paymentid integer, _executinguser varchar) RETURNS void LANGUAGE sql AS $$
  DELETE FROM admin.fullnotes WHERE notetype = 1 AND noteid = _paymentid;
  DELETE FROM admin.fullproclog WHERE procid = _paymentid AND proclogclass = 1 $$;
-- A finance or late charge (144's Delete Charges): its ledger row and note.
CREATE OR REPLACE FUNCTION admin.p_sp_deletefinancelatecharge(_procedureid integer, _executinguser varchar) RETURNS void LANGUAGE sql AS $$
  DELETE FROM admin.fullnotes WHERE notetype = 1 AND noteid = _procedureid;
  DELETE FROM admin.fullproclog WHERE procid = _procedureid $$;
-- The family's aging from its ledger rows, as 018's AgingRecord ages them: the charges (positive amounts of the procedure log's
-- unbilled, billed and financial rows, g/h/Z, not the insurance classes 10/11, and of the adjustments) by their age in days, then
-- the credits (the negative amounts: payments, credit adjustments) taken from the oldest bucket first.
CREATE OR REPLACE PROCEDURE admin.p_sp_recalculateaging(_guarid integer) LANGUAGE plpgsql AS $$
DECLARE b1 numeric; b2 numeric; b3 numeric; b4 numeric; credit numeric; take numeric;
BEGIN
  SELECT COALESCE(sum(amt) FILTER (WHERE amt > 0 AND d > CURRENT_DATE - 30), 0), COALESCE(sum(amt) FILTER (WHERE amt > 0 AND d <= CURRENT_DATE - 30 AND d > CURRENT_DATE - 60), 0),
         COALESCE(sum(amt) FILTER (WHERE amt > 0 AND d <= CURRENT_DATE - 60 AND d > CURRENT_DATE - 90), 0), COALESCE(sum(amt) FILTER (WHERE amt > 0 AND d <= CURRENT_DATE - 90), 0),
         -COALESCE(sum(amt) FILTER (WHERE amt < 0), 0)
    INTO b1, b2, b3, b4, credit
  FROM (SELECT procdate::date AS d, amt FROM admin.fullproclog WHERE guarid = _guarid AND chartstatus IN (90, 103, 104) AND proclogclass NOT IN (10, 11)
        UNION ALL SELECT adjustmentdate::date, amt FROM admin.adjustment_view WHERE guarid = _guarid) l;
  take := LEAST(b4, credit); b4 := b4 - take; credit := credit - take;
  take := LEAST(b3, credit); b3 := b3 - take; credit := credit - take;
  take := LEAST(b2, credit); b2 := b2 - take; credit := credit - take;
  b1 := b1 - credit;
  UPDATE admin.aging SET aging0to30 = b1, aging31to60 = b2, aging61to90 = b3, aging91plus = b4, agingdate = CURRENT_DATE WHERE guarid = _guarid;
  IF NOT FOUND THEN INSERT INTO admin.aging (guarid, aging0to30, aging31to60, aging61to90, aging91plus, agingdate) VALUES (_guarid, b1, b2, b3, b4, CURRENT_DATE); END IF;
END $$;
-- A payment agreement's initial balances and billing type (118/144's agreement window with the Totals feature): the family's aging row.
CREATE OR REPLACE FUNCTION admin.p_sp_updateinitialbalance(_guarid integer, _aging0to30 numeric, _aging31to60 numeric, _aging61to90 numeric, _aging91plus numeric,
  _lastpaydate timestamp, _lastpayamt numeric, _executinguser varchar) RETURNS void LANGUAGE sql AS $$
  UPDATE admin.aging SET aging0to30 = _aging0to30, aging31to60 = _aging31to60, aging61to90 = _aging61to90, aging91plus = _aging91plus,
    lastpaydate = _lastpaydate, lastpayamt = _lastpayamt WHERE guarid = _guarid;
  INSERT INTO admin.aging (guarid, aging0to30, aging31to60, aging61to90, aging91plus, lastpaydate, lastpayamt, agingdate)
    SELECT _guarid, _aging0to30, _aging31to60, _aging61to90, _aging91plus, _lastpaydate, _lastpayamt, CURRENT_DATE WHERE NOT EXISTS (SELECT 1 FROM admin.aging a WHERE a.guarid = _guarid) $$;
CREATE OR REPLACE FUNCTION admin.p_sp_updatebillingtype(_guarid integer, _billingtype smallint, _executinguser varchar) RETURNS void LANGUAGE sql AS $$
  UPDATE admin.aging SET billingtype = _billingtype WHERE guarid = _guarid $$;

-- ---- issue 42: c-tree stamps automodifiedtimestamp on insert: 159's insurance payment table reads it back (InsPaymentMapRecord.Populate). ----
ALTER TABLE admin.ins_paymentmap ALTER COLUMN automodifiedtimestamp SET DEFAULT LOCALTIMESTAMP;
UPDATE admin.ins_paymentmap SET automodifiedtimestamp = LOCALTIMESTAMP WHERE automodifiedtimestamp IS NULL;
-- A resource's fee schedule (171's copy and delete of a schedule count the providers on it: "select count(*) from admin.rsc where feesched=").
ALTER TABLE admin.rsc ADD COLUMN IF NOT EXISTS feesched smallint DEFAULT 0;
-- The patients that a referral sent or was sent (018's v_Patient.GetPatListByReferredByID/ToID, 223): the referral activities, act type 0 by, 1 to.
CREATE OR REPLACE VIEW admin.v_referral_acts AS
  SELECT refactsid AS act_id, refid AS ref_id, patid AS ref_patient_id, refactstype AS act_type, refactdate AS act_date FROM admin.refacts;
-- c-tree's v_appointment is the appointment view that 018's v_Appointment reads as v_appt: 143 reads an appointment's status_id there,
-- 223's partners its modified_time_stamp, 035 its date and time.
DO $$ BEGIN IF (SELECT relkind FROM pg_class WHERE oid = 'admin.v_appointment'::regclass) = 'r' THEN DROP TABLE admin.v_appointment; END IF; END $$;
CREATE OR REPLACE VIEW admin.v_appointment AS SELECT appointment_id, appointment_date, start_hour, start_minute, provider_id, patient_guid, status_id, modified_time_stamp FROM admin.v_appt;
-- A new practice's payment types (FullDef type 6) and adjustment types (type 9; '+' before a description marks a charge type), which
-- the payment windows and 224's setup wizard offer.
INSERT INTO admin.fulldef (deftype, defid, descript) SELECT 6, v.id, v.d FROM (VALUES (1, 'Cash'), (2, 'Check'), (3, 'Credit Card')) v(id, d)
  WHERE NOT EXISTS (SELECT 1 FROM admin.fulldef f WHERE f.deftype = 6);
INSERT INTO admin.fulldef (deftype, defid, descript) SELECT 9, v.id, v.d FROM (VALUES (1, 'Courtesy Discount'), (2, '+Charge Adjustment')) v(id, d)
  WHERE NOT EXISTS (SELECT 1 FROM admin.fulldef f WHERE f.deftype = 9);
-- 090's user permissions (240's ActiveDirectoryDao.Save): the user's rights become those of the list <rights><r>n</r>...</rights>,
-- one bit a right in the staff row's perm (byte n/8, bit n%8, as ProviderRecord.GetPermissions reads them).
CREATE OR REPLACE PROCEDURE admin.sp_assignsecurityrights(_provid varchar, _xmltext varchar) LANGUAGE plpgsql AS $$
DECLARE p bytea := decode(repeat('00', 128), 'hex'); n integer;
BEGIN
  FOREACH n IN ARRAY COALESCE((SELECT array_agg(x::text::integer) FROM unnest(xpath('/rights/r/text()', _xmltext::xml)) x), '{}') LOOP
    p := set_byte(p, n / 8, get_byte(p, n / 8) | (1 << (n % 8)));
  END LOOP;
  UPDATE admin.provider_view SET perm = p WHERE provid = _provid;
  IF NOT FOUND THEN RAISE EXCEPTION 'no user %', _provid; END IF;
END $$;
-- 144's payment plan task (InsuranceClaim): a new claim takes the patient's claim information (POAssist's Patient.ClaimInfId).
ALTER TABLE admin.patient ADD COLUMN IF NOT EXISTS claiminfid integer;
