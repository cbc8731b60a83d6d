CREATE PROCEDURE dba.sp_erx_get_member_count(IN in_site_id integer)
RESULT (member_count integer)
BEGIN
  SELECT COUNT(*) FROM dba.erx_site WHERE member_of_site_id = CAST(in_site_id AS varchar(20))
END
