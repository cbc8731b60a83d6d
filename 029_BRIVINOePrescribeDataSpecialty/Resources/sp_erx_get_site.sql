CREATE PROCEDURE dba.sp_erx_get_site(IN in_site_id integer)
RESULT (location_id integer, name varchar(128), address varchar(64), address2 varchar(64), city varchar(64), state varchar(2), zip varchar(10), phone varchar(20), fax varchar(20), last_modified timestamp, short_name varchar(32),
  license_id varchar(40), last_upload timestamp, enabled bit, member_of_site_id varchar(20), site_grouping smallint, member_of varchar(128), time_zone varchar(64))
BEGIN
  SELECT l.location_id, l.name, l.address, l.address2, l.city, l.state, l.zip, l.phone, l.fax, CAST(NULL AS timestamp), l.short_name,
    s.license_id, s.last_upload, s.enabled, s.member_of_site_id, s.site_grouping, m.name, s.time_zone
  FROM dba.locations l LEFT JOIN dba.erx_site s ON s.location_id = l.location_id
  LEFT JOIN dba.locations m ON CAST(m.location_id AS varchar(20)) = s.member_of_site_id WHERE l.location_id = in_site_id
END
