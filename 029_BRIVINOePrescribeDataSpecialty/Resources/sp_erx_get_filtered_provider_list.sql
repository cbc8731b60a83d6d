CREATE PROCEDURE dba.sp_erx_get_filtered_provider_list(IN in_location_id integer, IN in_id_filter varchar(10), IN in_last_name_filter varchar(32))
RESULT (doctor_id integer, short_name varchar(32), name varchar(128), last_name varchar(32), title varchar(10), first_name varchar(32), enabled bit)
BEGIN
  SELECT d.doctor_id, l.short_name, l.name, d.last_name, d.title, d.first_name, u.enabled
  FROM dba.doctor d LEFT JOIN dba.locations l ON l.location_id = d.location_id LEFT JOIN dba.erx_user u ON u.provider_id = d.doctor_id
  WHERE (in_location_id = -1 OR d.location_id = in_location_id) AND CAST(d.doctor_id AS varchar(10)) LIKE COALESCE(in_id_filter, '') || '%'
  AND d.last_name LIKE COALESCE(in_last_name_filter, '') || '%' ORDER BY d.last_name
END
