CREATE PROCEDURE dba.sp_erx_get_licensed_user_count()
RESULT (user_count integer)
BEGIN
  SELECT COUNT(*) FROM dba.erx_user WHERE CAST(enabled AS integer) = 1 AND provider_id IS NOT NULL
END
