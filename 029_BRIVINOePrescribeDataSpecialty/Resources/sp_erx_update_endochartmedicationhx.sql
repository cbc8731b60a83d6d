CREATE PROCEDURE dba.sp_erx_update_endochartmedicationhx(IN in_medication_id numeric(12), IN in_patient_id numeric(10,2), IN in_drug varchar(50), IN in_form varchar(20), IN in_start_date timestamp, IN in_end_date timestamp, IN in_expire_date timestamp, IN in_status numeric(2), IN in_ndc varchar(11),
  IN in_medispan varchar(10), IN in_tx_status numeric(2), IN in_icd9 varchar(10), IN in_strength varchar(20), IN in_strength_uom varchar(20), IN in_route varchar(20), IN in_days_supply numeric(3),
  IN in_pharmacy_comments varchar(255), IN in_pharmacy_name varchar(100), IN in_source numeric(2), IN in_quantity numeric(9,2), IN in_sig varchar(255), IN in_refills varchar(20), IN in_daw smallint, IN in_doctor_id numeric(6))
BEGIN
  UPDATE dba.endochartmedicationhx SET patient_id = in_patient_id, drug = in_drug, form = in_form, start_date = in_start_date, end_date = in_end_date, expire_date = in_expire_date, status = in_status, ndc = in_ndc, medispan_id = in_medispan, tx_status = in_tx_status, icd9 = in_icd9, strength = in_strength, strength_uom = in_strength_uom, route = in_route, days_supply = in_days_supply, pharmacy_comments = in_pharmacy_comments, pharmacy_name = in_pharmacy_name, source = in_source, quantity = in_quantity, sig = in_sig, refills = in_refills, daw = in_daw, doctor_id = in_doctor_id
  WHERE medication_id = in_medication_id
END
