CREATE PROCEDURE dba.sp_erx_update_rx_written(IN in_rx_id numeric(8), IN in_drug varchar(50), IN in_qty_form varchar(40), IN in_sig varchar(255), IN in_refills varchar(20), IN in_daw smallint, IN in_patient_id numeric(10,2), IN in_rx_date timestamp,
  IN in_doctor_id numeric(6), IN in_end_date timestamp, IN in_expire_date timestamp, IN in_status numeric(2), IN in_ndc varchar(11), IN in_medispan varchar(10), IN in_tx_status numeric(2), IN in_icd9 varchar(10),
  IN in_strength varchar(20), IN in_strength_uom varchar(20), IN in_form varchar(20), IN in_route varchar(20), IN in_quantity numeric(9,2), IN in_days_supply numeric(3), IN in_pharmacy_comments varchar(255),
  IN in_pharmacy_name varchar(100), IN in_last_modified timestamp, IN in_source numeric(2))
BEGIN
  UPDATE dba.rx_written SET drug = in_drug, qty_form = in_qty_form, sig = in_sig, refills = in_refills, daw = in_daw, patient_id = in_patient_id, rx_date = in_rx_date, doctor_id = in_doctor_id, end_date = in_end_date, expire_date = in_expire_date, status = in_status, ndc = in_ndc, medispan_id = in_medispan, tx_status = in_tx_status, icd9 = in_icd9, strength = in_strength, strength_uom = in_strength_uom, form = in_form, route = in_route, quantity = in_quantity, days_supply = in_days_supply, pharmacy_comments = in_pharmacy_comments, pharmacy_name = in_pharmacy_name, last_modified = in_last_modified, source = in_source
  WHERE rx_id = in_rx_id
END
