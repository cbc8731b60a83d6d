CREATE PROCEDURE dba.sp_erx_get_user_list(IN in_site_id integer)
RESULT (logon_id integer, enabled bit, provider_id integer, user_name varchar(32), first_name varchar(32), last_name varchar(32), display_id integer,
  provider_last_name varchar(32), provider_first_name varchar(32), suffix varchar(10), primary_user bit, confirmed bit)
BEGIN
  SELECT u.logon_id, u.enabled, u.provider_id, g.user_name, g.first_name, g.last_name, d.doctor_id, d.last_name, d.first_name, d.suffix, u.primary_user, u.confirmed
  FROM dba.erx_user u JOIN dba.logon g ON g.logon_id = u.logon_id LEFT JOIN dba.doctor d ON d.doctor_id = u.provider_id
  WHERE u.location_id = in_site_id ORDER BY u.logon_id
END
