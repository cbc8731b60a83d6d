ALTER TABLE dba.erx_medication ADD CONSTRAINT fk_erx_medication_endochartmedicationhx FOREIGN KEY (medication_id) REFERENCES dba.endochartmedicationhx (medication_id)
