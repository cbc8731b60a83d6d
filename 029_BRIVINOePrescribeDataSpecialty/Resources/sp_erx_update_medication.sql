CREATE PROCEDURE dba.sp_erx_update_medication(IN in_rx_id numeric(8), IN in_drug varchar(50))
BEGIN
  UPDATE dba.rx_written SET drug = in_drug WHERE rx_id = in_rx_id
END
