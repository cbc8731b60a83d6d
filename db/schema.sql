-- Practice database stand-in (PostgreSQL): schema admin with the tables and columns that the parts in the build name.
CREATE SCHEMA IF NOT EXISTS admin AUTHORIZATION admin;

-- c-tree's Last_ident(): the key that the session's last insert generated (VeltaLinCommandGenerator reads it after an insert).
CREATE OR REPLACE FUNCTION admin.last_ident() RETURNS integer AS 'SELECT lastval()::integer' LANGUAGE sql;
