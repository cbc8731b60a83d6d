ALTER TABLE dba.erx_medication RENAME erx_rx
