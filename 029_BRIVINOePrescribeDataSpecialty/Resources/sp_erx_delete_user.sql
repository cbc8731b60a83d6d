CREATE PROCEDURE dba.sp_erx_delete_user(IN in_logon_id integer)
BEGIN
  DELETE FROM dba.erx_user WHERE logon_id = in_logon_id
END
