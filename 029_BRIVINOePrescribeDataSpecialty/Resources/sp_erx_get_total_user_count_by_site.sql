CREATE PROCEDURE dba.sp_erx_get_total_user_count_by_site(IN in_site_id integer)
RESULT (user_count integer)
BEGIN
  SELECT COUNT(*) FROM dba.erx_user WHERE location_id = in_site_id
END
