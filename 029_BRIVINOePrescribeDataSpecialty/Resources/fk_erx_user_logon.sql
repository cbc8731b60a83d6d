ALTER TABLE dba.erx_user ADD CONSTRAINT fk_erx_user_logon FOREIGN KEY (logon_id) REFERENCES dba.logon (logon_id)
