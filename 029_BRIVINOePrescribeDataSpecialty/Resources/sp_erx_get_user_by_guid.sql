CREATE PROCEDURE dba.sp_erx_get_user_by_guid(IN in_guid varchar(40))
RESULT (provider_id integer, user_guid varchar(40), schedule_2 bit, schedule_3 bit, schedule_4 bit, schedule_5 bit, admin_rights bit, provider_type smallint, last_modified timestamp, email varchar(64),
  location_id integer, last_upload timestamp, first_name varchar(32), last_name varchar(32), provider_first_name varchar(32), provider_last_name varchar(32), title varchar(10), specialty varchar(1),
  provider_email varchar(64), npi varchar(10), dea varchar(10), state_lic varchar(20), dea_expire timestamp, lic_state varchar(2), lic_modified timestamp, lic_expire timestamp, provider_modified timestamp,
  user_name varchar(64), suffix varchar(10), license_id varchar(40), enabled bit, logon_id varchar(10), user_password varchar(64), primary_user bit, confirmed bit)
BEGIN
  SELECT r.* FROM dba.erx_user e, dba.sp_erx_get_user(CAST(e.logon_id AS varchar(10))) r WHERE e.user_guid = in_guid
END
