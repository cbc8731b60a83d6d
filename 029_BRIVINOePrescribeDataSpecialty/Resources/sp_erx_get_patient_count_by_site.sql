CREATE PROCEDURE dba.sp_erx_get_patient_count_by_site(IN in_location_id integer)
RESULT (patient_count integer)
BEGIN
  SELECT COUNT(*) FROM dba.erx_patient WHERE location_id = in_location_id
END
