UPDATE dba.erx_user SET confirmed = 0 WHERE confirmed IS NULL
