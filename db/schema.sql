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
