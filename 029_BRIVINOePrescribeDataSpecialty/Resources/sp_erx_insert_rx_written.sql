CREATE PROCEDURE dba.sp_erx_insert_rx_written(IN in_drug varchar(50), IN in_qty_form varchar(40), IN in_sig varchar(255), IN in_refills varchar(20), IN in_daw smallint, IN in_patient_id numeric(10,2), IN in_rx_date timestamp,
  IN in_doctor_id numeric(6), IN in_end_date timestamp, IN in_expire_date timestamp, IN in_status numeric(2), IN in_ndc varchar(11), IN in_medispan varchar(10), IN in_tx_status numeric(2), IN in_icd9 varchar(10),
  IN in_strength varchar(20), IN in_strength_uom varchar(20), IN in_form varchar(20), IN in_route varchar(20), IN in_quantity numeric(9,2), IN in_days_supply numeric(3), IN in_pharmacy_comments varchar(255),
  IN in_pharmacy_name varchar(100), IN in_last_modified timestamp, IN in_source numeric(2))
BEGIN
  INSERT INTO dba.rx_written (drug, qty_form, sig, refills, daw, patient_id, rx_date, doctor_id, end_date, expire_date, status, ndc, medispan_id, tx_status, icd9, strength, strength_uom, form, route, quantity, days_supply, pharmacy_comments, pharmacy_name, last_modified, source)
  VALUES (in_drug, in_qty_form, in_sig, in_refills, in_daw, in_patient_id, in_rx_date, in_doctor_id, in_end_date, in_expire_date, in_status, in_ndc, in_medispan, in_tx_status, in_icd9, in_strength, in_strength_uom, in_form, in_route, in_quantity, in_days_supply, in_pharmacy_comments, in_pharmacy_name, in_last_modified, in_source)
END
