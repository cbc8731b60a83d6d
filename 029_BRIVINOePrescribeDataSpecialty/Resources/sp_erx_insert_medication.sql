CREATE PROCEDURE dba.sp_erx_insert_medication(IN in_drug varchar(50), IN in_patient_id numeric(10,2))
BEGIN
  INSERT INTO dba.rx_written (drug, patient_id) VALUES (in_drug, in_patient_id)
END
