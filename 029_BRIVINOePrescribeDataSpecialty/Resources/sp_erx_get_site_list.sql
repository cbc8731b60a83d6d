CREATE PROCEDURE dba.sp_erx_get_site_list()
RESULT (location_id integer, short_name varchar(32), name varchar(128), member_of varchar(128), city varchar(64), state varchar(2), enabled bit, site_grouping smallint)
BEGIN
  SELECT l.location_id, l.short_name, l.name, m.name, l.city, l.state, s.enabled, s.site_grouping
  FROM dba.locations l LEFT JOIN dba.erx_site s ON s.location_id = l.location_id
  LEFT JOIN dba.locations m ON CAST(m.location_id AS varchar(20)) = s.member_of_site_id ORDER BY l.location_id
END
