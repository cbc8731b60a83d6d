CREATE PROCEDURE dba.sp_erx_get_patient(IN in_patient_id numeric(10,2), IN in_site_id integer)
RESULT (patient_id numeric(10,2), last_name varchar(32), first_name varchar(32), middle_initial varchar(1), birth_date timestamp, ssn varchar(9), chart_id numeric(10,2), address1 varchar(64), address2 varchar(64),
  city varchar(64), state varchar(2), zip varchar(10), phone varchar(20), sex varchar(1), last_modified timestamp, erx_patient_id numeric(10,2), patient_guid varchar(40), last_upload timestamp, last_download timestamp, location_id integer)
BEGIN
  SELECT m.patient_id, m.last_name, m.first_name, m.middle_initial, m.birth_date, m.ssn, m.patient_id, m.address1, m.address2, m.city, m.state, m.zip, m.phone, m.sex, CAST(NULL AS timestamp),
    e.patient_id, e.patient_guid, e.last_upload, e.last_download, e.location_id
  FROM dba.master m LEFT JOIN dba.erx_patient e ON e.patient_id = m.patient_id AND e.location_id = in_site_id WHERE m.patient_id = in_patient_id
END
