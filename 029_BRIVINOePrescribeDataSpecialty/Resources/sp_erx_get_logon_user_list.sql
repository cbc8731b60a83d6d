CREATE PROCEDURE dba.sp_erx_get_logon_user_list()
RESULT (logon_id integer, user_name varchar(32), first_name varchar(32), last_name varchar(32), level integer, enabled bit)
BEGIN
  SELECT g.logon_id, g.user_name, g.first_name, g.last_name, g.level, u.enabled FROM dba.logon g LEFT JOIN dba.erx_user u ON u.logon_id = g.logon_id ORDER BY g.logon_id
END
