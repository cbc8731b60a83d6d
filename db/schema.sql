-- Practice database stand-in (PostgreSQL): schema admin with the tables and columns that the parts in the build name.
CREATE SCHEMA IF NOT EXISTS admin AUTHORIZATION admin;

-- c-tree's Last_ident(): the key that the session's last insert generated (VeltaLinCommandGenerator reads it after an insert).
CREATE OR REPLACE FUNCTION admin.last_ident() RETURNS integer AS 'SELECT lastval()::integer' LANGUAGE sql;

-- ---- issue 4: 122_RallatoOptionProvider (OptionsRecord) and 134_AuditProvider (AuditLogRecord) ----
CREATE TABLE IF NOT EXISTS admin.options (optionsection varchar(64) NOT NULL, optionkey varchar(64) NOT NULL, optionvalue varchar(1024), automodifiedtimestamp timestamp DEFAULT LOCALTIMESTAMP, PRIMARY KEY (optionsection, optionkey));
CREATE TABLE IF NOT EXISTS admin.proclog3 (auditdate timestamp, audittime integer, audittype integer, userid bytea, data bytea);

-- ---- issue 5: 064_RallatoReportManagerCore (EnhancedReportRecord) ----
CREATE TABLE IF NOT EXISTS admin.enhancedreport (reportid serial PRIMARY KEY, createdate timestamp, generatedate timestamp, status smallint, statusdate timestamp, description varchar(255), sourceguid varchar(64), reportdatatype integer, reportsettings bytea, automodifiedtimestamp timestamp DEFAULT LOCALTIMESTAMP);
