ALTER TABLE dba.erx_site ADD CONSTRAINT fk_erx_site_locations FOREIGN KEY (location_id) REFERENCES dba.locations (location_id)
