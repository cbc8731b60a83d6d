CREATE PROCEDURE dba.sp_erx_get_license()
RESULT (license varchar(255))
BEGIN
  SELECT property_value FROM dba.erx_property WHERE property_name = 'erx_license'
END
