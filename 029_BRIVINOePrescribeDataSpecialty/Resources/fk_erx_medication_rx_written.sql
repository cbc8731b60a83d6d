ALTER TABLE dba.erx_medication ADD CONSTRAINT fk_erx_medication_rx_written FOREIGN KEY (rx_id) REFERENCES dba.rx_written (rx_id)
