ALTER TABLE dba.erx_user ADD CONSTRAINT fk_erx_user_doctor FOREIGN KEY (provider_id) REFERENCES dba.doctor (doctor_id)
