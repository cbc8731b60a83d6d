CREATE PROCEDURE dba.sp_erx_save_site(IN in_license_id varchar(40), IN in_last_upload timestamp, IN in_enabled bit, IN in_site_id integer, IN in_member_of varchar(20), IN in_grouping integer, IN in_time_zone varchar(64))
BEGIN
  UPDATE dba.erx_site SET license_id = in_license_id, last_upload = in_last_upload, enabled = in_enabled, member_of_site_id = in_member_of, site_grouping = in_grouping, time_zone = in_time_zone WHERE location_id = in_site_id;
  INSERT INTO dba.erx_site (location_id, license_id, last_upload, enabled, member_of_site_id, site_grouping, time_zone)
  SELECT in_site_id, in_license_id, in_last_upload, in_enabled, in_member_of, in_grouping, in_time_zone FROM dba.locations WHERE location_id = in_site_id
  AND NOT EXISTS (SELECT 1 FROM dba.erx_site WHERE location_id = in_site_id)
END
