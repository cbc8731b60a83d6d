CREATE TABLE dba.erx_medication (rx_id integer NOT NULL PRIMARY KEY, erx_guid varchar(40), last_download timestamp, last_upload timestamp, source integer)
