CREATE PROCEDURE dba.sp_erx_get_property(IN in_name varchar(128))
RESULT (property_value varchar(255))
BEGIN
  SELECT property_value FROM dba.erx_property WHERE property_name = in_name
END
