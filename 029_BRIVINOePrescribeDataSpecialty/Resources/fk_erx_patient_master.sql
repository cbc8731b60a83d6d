ALTER TABLE dba.erx_patient ADD CONSTRAINT fk_erx_patient_master FOREIGN KEY (patient_id) REFERENCES dba.master (patient_id)
