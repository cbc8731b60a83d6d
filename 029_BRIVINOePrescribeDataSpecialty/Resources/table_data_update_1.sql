UPDATE dba.erx_site SET site_grouping = 1 WHERE site_grouping IS NULL
