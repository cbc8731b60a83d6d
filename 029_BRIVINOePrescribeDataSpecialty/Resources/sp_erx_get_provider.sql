CREATE PROCEDURE dba.sp_erx_get_provider(IN in_doctor_id numeric(6))
RESULT (doctor_id integer, title varchar(10), first_name varchar(32), last_name varchar(32), suffix varchar(10), specialty varchar(1), email varchar(64), npi varchar(10), dea varchar(10), dea_expire timestamp,
  state_lic varchar(20), lic_state varchar(2), lic_expire timestamp, schedule_2 bit, schedule_3 bit, schedule_4 bit, schedule_5 bit)
BEGIN
  SELECT doctor_id, title, first_name, last_name, suffix, specialty, email, npi, dea, dea_expire, state_lic, lic_state, lic_expire, CAST(NULL AS bit), CAST(NULL AS bit), CAST(NULL AS bit), CAST(NULL AS bit)
  FROM dba.doctor WHERE doctor_id = in_doctor_id
END
