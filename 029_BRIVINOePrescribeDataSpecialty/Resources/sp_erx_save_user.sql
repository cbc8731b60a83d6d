CREATE PROCEDURE dba.sp_erx_save_user(IN in_logon_id varchar(10), IN in_provider_id integer, IN in_guid varchar(40), IN in_user_name varchar(64), IN in_admin_rights bit, IN in_provider_type smallint,
  IN in_email varchar(64), IN in_site_id integer, IN in_last_upload timestamp, IN in_enabled bit, IN in_last_modified timestamp, IN in_password varchar(64), IN in_primary bit, IN in_confirmed bit)
BEGIN
  UPDATE dba.erx_user SET provider_id = in_provider_id, user_guid = in_guid, user_name = in_user_name, admin_rights = in_admin_rights, provider_type = in_provider_type, email = in_email,
    location_id = in_site_id, last_upload = in_last_upload, enabled = in_enabled, last_modified = in_last_modified, user_password = in_password, primary_user = in_primary, confirmed = in_confirmed
  WHERE CAST(logon_id AS varchar(10)) = in_logon_id;
  INSERT INTO dba.erx_user (logon_id, provider_id, user_guid, user_name, admin_rights, provider_type, email, location_id, last_upload, enabled, last_modified, user_password, primary_user, confirmed)
  SELECT logon_id, in_provider_id, in_guid, in_user_name, in_admin_rights, in_provider_type, in_email, in_site_id, in_last_upload, in_enabled, in_last_modified, in_password, in_primary, in_confirmed
  FROM dba.logon WHERE CAST(logon_id AS varchar(10)) = in_logon_id AND NOT EXISTS (SELECT 1 FROM dba.erx_user WHERE CAST(logon_id AS varchar(10)) = in_logon_id)
END
