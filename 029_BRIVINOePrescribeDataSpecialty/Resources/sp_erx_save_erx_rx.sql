CREATE PROCEDURE dba.sp_erx_save_erx_rx(IN in_rx_id numeric(8), IN in_guid varchar(40), IN in_last_download timestamp, IN in_last_upload timestamp, IN in_source integer)
BEGIN
  UPDATE dba.erx_rx SET erx_guid = in_guid, last_download = in_last_download, last_upload = in_last_upload, source = in_source WHERE rx_id = in_rx_id;
  INSERT INTO dba.erx_rx (rx_id, erx_guid, last_download, last_upload, source) SELECT in_rx_id, in_guid, in_last_download, in_last_upload, in_source
  WHERE NOT EXISTS (SELECT 1 FROM dba.erx_rx WHERE rx_id = in_rx_id)
END
