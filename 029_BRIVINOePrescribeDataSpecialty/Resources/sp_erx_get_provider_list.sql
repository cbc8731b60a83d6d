CREATE PROCEDURE dba.sp_erx_get_provider_list()
RESULT (doctor_id integer, short_name varchar(32), name varchar(128), last_name varchar(32), title varchar(10), first_name varchar(32), enabled bit)
BEGIN
  SELECT d.doctor_id, l.short_name, l.name, d.last_name, d.title, d.first_name, u.enabled
  FROM dba.doctor d LEFT JOIN dba.locations l ON l.location_id = d.location_id LEFT JOIN dba.erx_user u ON u.provider_id = d.doctor_id ORDER BY d.last_name
END
