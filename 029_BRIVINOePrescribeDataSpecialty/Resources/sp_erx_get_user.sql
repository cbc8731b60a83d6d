CREATE PROCEDURE dba.sp_erx_get_user(IN in_logon_id varchar(10))
RESULT (provider_id integer, user_guid varchar(40), schedule_2 bit, schedule_3 bit, schedule_4 bit, schedule_5 bit, admin_rights bit, provider_type smallint, last_modified timestamp, email varchar(64),
  location_id integer, last_upload timestamp, first_name varchar(32), last_name varchar(32), provider_first_name varchar(32), provider_last_name varchar(32), title varchar(10), specialty varchar(1),
  provider_email varchar(64), npi varchar(10), dea varchar(10), state_lic varchar(20), dea_expire timestamp, lic_state varchar(2), lic_modified timestamp, lic_expire timestamp, provider_modified timestamp,
  user_name varchar(64), suffix varchar(10), license_id varchar(40), enabled bit, logon_id varchar(10), user_password varchar(64), primary_user bit, confirmed bit)
BEGIN
  SELECT u.provider_id, u.user_guid, CAST(NULL AS bit), CAST(NULL AS bit), CAST(NULL AS bit), CAST(NULL AS bit), u.admin_rights, u.provider_type, u.last_modified, u.email,
    u.location_id, u.last_upload, g.first_name, g.last_name, d.first_name, d.last_name, d.title, d.specialty,
    d.email, d.npi, d.dea, d.state_lic, d.dea_expire, d.lic_state, CAST(NULL AS timestamp), d.lic_expire, CAST(NULL AS timestamp),
    u.user_name, d.suffix, CAST(NULL AS varchar(40)), u.enabled, CAST(g.logon_id AS varchar(10)), u.user_password, u.primary_user, u.confirmed
  FROM dba.logon g LEFT JOIN dba.erx_user u ON u.logon_id = g.logon_id LEFT JOIN dba.doctor d ON d.doctor_id = u.provider_id
  WHERE CAST(g.logon_id AS varchar(10)) = in_logon_id
END
