CREATE PROCEDURE dba.sp_erx_set_property(IN in_name varchar(128), IN in_value varchar(255))
BEGIN
  UPDATE dba.erx_property SET property_value = in_value WHERE property_name = in_name;
  INSERT INTO dba.erx_property (property_name, property_value) SELECT in_name, in_value
  WHERE NOT EXISTS (SELECT 1 FROM dba.erx_property WHERE property_name = in_name)
END
