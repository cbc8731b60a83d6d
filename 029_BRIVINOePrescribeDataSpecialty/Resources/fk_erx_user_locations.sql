ALTER TABLE dba.erx_user ADD CONSTRAINT fk_erx_user_locations FOREIGN KEY (location_id) REFERENCES dba.locations (location_id)
