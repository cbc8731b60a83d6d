CREATE PROCEDURE dba.sp_erx_get_provider_count(IN in_location_id integer)
RESULT (provider_count integer)
BEGIN
  SELECT COUNT(*) FROM dba.doctor WHERE location_id = in_location_id
END
