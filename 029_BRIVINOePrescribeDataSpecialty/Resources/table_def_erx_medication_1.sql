CREATE TABLE dba.erx_medication (medication_id integer NOT NULL PRIMARY KEY, erx_guid varchar(40), last_download timestamp, last_upload timestamp, source integer)
