CREATE PROCEDURE dba.sp_erx_save_erx_medication(IN in_rx_id numeric(8), IN in_guid varchar(40))
BEGIN
  INSERT INTO dba.erx_medication (rx_id, erx_guid) VALUES (in_rx_id, in_guid)
END
