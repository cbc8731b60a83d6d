CREATE PROCEDURE dba.sp_erx_get_medication_id(IN in_guid varchar(40))
RESULT (medication_id integer)
BEGIN
  SELECT medication_id FROM dba.erx_medication WHERE erx_guid = in_guid
END
