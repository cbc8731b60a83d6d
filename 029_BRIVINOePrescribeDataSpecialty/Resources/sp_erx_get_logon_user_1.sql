CREATE OR REPLACE PROCEDURE dba.sp_erx_get_logon_user(IN in_logon_id varchar(10))
RESULT (user_name varchar(32), first_name varchar(32), last_name varchar(32), level integer)
BEGIN
  SELECT user_name, first_name, last_name, level FROM dba.logon WHERE CAST(logon_id AS varchar(10)) = in_logon_id
END
