CREATE TABLE dba.erx_property (property_name varchar(128) NOT NULL PRIMARY KEY, property_value varchar(255))
