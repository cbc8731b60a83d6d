ALTER TABLE dba.erx_rx ADD CONSTRAINT fk_erx_rx_rx_written FOREIGN KEY (rx_id) REFERENCES dba.rx_written (rx_id)
