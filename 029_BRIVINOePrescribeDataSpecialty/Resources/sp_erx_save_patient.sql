CREATE PROCEDURE dba.sp_erx_save_patient(IN in_patient_id numeric(10,2), IN in_guid varchar(40), IN in_last_upload timestamp, IN in_last_download timestamp, IN in_site_id integer)
BEGIN
  UPDATE dba.erx_patient SET patient_guid = in_guid, last_upload = in_last_upload, last_download = in_last_download, location_id = in_site_id WHERE patient_id = in_patient_id;
  INSERT INTO dba.erx_patient (patient_id, patient_guid, last_upload, last_download, location_id) SELECT patient_id, in_guid, in_last_upload, in_last_download, in_site_id
  FROM dba.master WHERE patient_id = in_patient_id AND NOT EXISTS (SELECT 1 FROM dba.erx_patient WHERE patient_id = in_patient_id)
END
