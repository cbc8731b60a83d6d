ALTER TABLE dba.erx_patient ADD CONSTRAINT fk_erx_patient_locations FOREIGN KEY (location_id) REFERENCES dba.locations (location_id)
