CREATE TABLE dba.erx_patient (patient_id numeric(10,2) NOT NULL PRIMARY KEY, patient_guid varchar(40), last_upload timestamp, last_download timestamp, location_id integer)
