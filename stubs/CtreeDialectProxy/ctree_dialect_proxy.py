#!/usr/bin/env python3
"""Stand-in for the c-tree SQL server's dialect: a loopback proxy between the ODBC driver and PostgreSQL.

The code sends c-tree SQL as it is. PostgreSQL takes nearly all of it, but not SYSTIMESTAMP and
SELECT TOP n [SKIP m], nor DATEADD's bare unit. This proxy passes PostgreSQL's wire protocol through unchanged,
except that it rewrites those forms in the query text of simple-query ('Q') and Parse ('P') messages:
SYSTIMESTAMP becomes LOCALTIMESTAMP, SYSDATE (or SYSDATE()) CURRENT_DATE, CURRENT_TIMESTAMP() CURRENT_TIMESTAMP
(CURRENT_DATE where it is compared: the given SQL compares it with DATE columns, by date),
CONVERT(type, expr) CAST(expr AS type), SELECT TOP n SKIP m ... becomes SELECT ... LIMIT n OFFSET m
at the end of that select (before the parenthesis that closes a subquery), and DATEADD(DAY, n, d) becomes
DATEADD('DAY', n, d), which the schema's function admin.dateadd takes; a number written against the next
word (188's "<= 5ORDER BY", which PostgreSQL 15 refuses as trailing junk) gets a space, as does a
parameter written against it (073's "= ?ORDER BY", which psqlODBC sends as "$1::int4ORDER"), and a select list's
MONTH(d), YEAR(d) or DAYOFMONTH(d) without a name is named as c-tree names it, by its own text ("month(d)",
which 026's submission history reads), where PostgreSQL would name it "month"; CAST(x AS BIT) becomes
CAST(x AS BOOLEAN), c-tree's BIT being a truth value (265's phone-privacy flag), and a select list's alias = expr
(086's "SELECT EncryptionRequired = CAST(...)", which PostgreSQL reads as a comparison) expr AS alias. c-tree runs a
stored procedure by CALL whether or not it returns rows; the stand-in keeps those that the code also reaches through the ODBC call
escape (a SELECT) as functions (db/schema.sql), so a CALL of a name that the schema has only as a function
(144's "call admin.sp_getpatientbalance(?)", 018's "call admin.p_sp_EditPatientAppointment(?, ?, ?)") becomes
SELECT * FROM. Nothing in quotes or comments is touched. It refuses TLS so that it can read the messages.

    python3 ctree_dialect_proxy.py [listen port=6597] [PostgreSQL port=5432]
"""
import asyncio
import os
import re
import struct
import sys

TOKEN = re.compile(r"""
    (?P<skip>'(?:[^']|'')*'?|"(?:[^"]|"")*"?|--[^\n]*|/\*.*?(?:\*/|$)|\$(?P<tag>[A-Za-z_]\w*)?\$.*?(?:\$(?P=tag)\$|$))
  | (?P<word>[A-Za-z_][\w$]*)
  | (?P<num>\$?\d+|\?)
  | (?P<punct>\S)
""", re.S | re.X)


SCHEMA = os.path.join(os.path.dirname(os.path.abspath(__file__)), "..", "..", "db", "schema.sql")
_functions = (None, set())


def schema_functions():
    """The names that db/schema.sql creates as functions and not as procedures (read again when the file changes)."""
    global _functions
    try:
        stamp = os.stat(SCHEMA).st_mtime
    except OSError:
        return _functions[1]
    if _functions[0] != stamp:
        text = open(SCHEMA, encoding="utf-8", errors="replace").read()
        kinds = {k: {n.lower() for n in re.findall(r"(?i)\bcreate\s+(?:or\s+replace\s+)?%s\s+(?:\w+\.)?(\w+)\s*\(" % k, text)}
                 for k in ("function", "procedure")}
        _functions = (stamp, kinds["function"] - kinds["procedure"])
    return _functions[1]


def rewrite(sql):
    if not re.search(r"(?i)^\s*call\b|systimestamp|\bcurrent_timestamp\s*\(|\bconvert\s*\(|\bsysdate\b|\btop\b|\bdateadd\b|\b\d+[a-z_]|\?[a-z_]|::(int[248]|float[48]|numeric|varchar|text|bool|date|timestamp)[a-z_]|\b(month|year|dayofmonth)\s*\(|\bas\s+bit\b|(\bselect|,)\s+[a-z_]\w*\s*=", sql):
        return sql
    toks = [(m.lastgroup if m.lastgroup != "tag" else "skip", m.group(), m.start(), m.end()) for m in TOKEN.finditer(sql)]
    code = [t for t in toks if t[0] != "skip"]
    edits = []  # (start, end, text)

    def up(i):
        return code[i][1].upper() if i < len(code) and code[i][0] == "word" else None

    if up(0) == "CALL":
        name = 3 if len(code) > 3 and code[2][1] == "." else 1
        if name + 1 < len(code) and code[name + 1][1] == "(" and code[name][1].lower() in schema_functions():
            edits.append((code[0][2], code[0][3], "SELECT * FROM"))
    for i, (kind, text, start, end) in enumerate(code):
        if kind == "word" and text.upper() == "SYSTIMESTAMP":
            edits.append((start, end, "LOCALTIMESTAMP"))
        if kind == "word" and text.upper() == "SYSDATE":
            called = i + 2 < len(code) and code[i + 1][1] == "(" and code[i + 2][1] == ")"
            edits.append((start, code[i + 2][3] if called else end, "CURRENT_DATE"))
        # CURRENT_TIMESTAMP() (174's stale-report update): PostgreSQL takes the keyword without parentheses.
        # Compared with a column (018's finance/late charge filters "ProcDate = Current_TimeStamp()"), it meets
        # one of c-tree's DATE columns, compared by date; the stand-in keeps those as timestamps at midnight.
        if up(i) == "CURRENT_TIMESTAMP" and i + 2 < len(code) and code[i + 1][1] == "(" and code[i + 2][1] == ")":
            compared = (i > 0 and code[i - 1][1] in "=<>") or (i + 3 < len(code) and code[i + 3][1] in "=<>!")
            edits.append((start, code[i + 2][3], "CURRENT_DATE") if compared else (end, code[i + 2][3], ""))
        # CONVERT(type, expr) (174): PostgreSQL's CAST(expr AS type).
        if up(i) == "CONVERT" and i + 3 < len(code) and code[i + 1][1] == "(" and code[i + 3][1] == "," \
                and re.fullmatch(r"(?i)date|time|timestamp|integer|int|smallint|bigint|numeric|varchar|char", code[i + 2][1]):
            depth = 0
            for close in range(i + 1, len(code)):
                depth += (code[close][1] == "(") - (code[close][1] == ")")
                if depth == 0:
                    edits.append((start, code[i + 3][3], "CAST("))
                    edits.append((code[close][2], code[close][2], " AS " + code[i + 2][1]))
                    break
        if kind == "num" and i + 1 < len(code) and code[i + 1][0] == "word" and code[i + 1][2] == end \
                and not re.fullmatch(r"(?i)e\d*", code[i + 1][1]):
            edits.append((end, end, " "))
        # A parameter written against the next word (073's "claimId = ?ORDER BY"): psqlODBC sends it as
        # "$1::int4ORDER", so the cast that the driver adds is split from the word after it.
        if kind == "punct" and text == ":" and i + 2 < len(code) and code[i + 1][1] == ":" and code[i + 2][0] == "word":
            m = re.fullmatch(r"(?i)(int[248]|float[48]|numeric|varchar|text|bool|date|timestamp)([a-z_]\w*)", code[i + 2][1])
            if m:
                edits.append((code[i + 2][2] + len(m.group(1)), code[i + 2][2] + len(m.group(1)), " "))
        if up(i) == "AS" and up(i + 1) == "BIT" and i + 2 < len(code) and code[i + 2][1] == ")":
            edits.append((code[i + 1][2], code[i + 1][3], "BOOLEAN"))
        if up(i) == "DATEADD" and i + 2 < len(code) and code[i + 1][1] == "(" and code[i + 2][0] == "word":
            edits.append((code[i + 2][2], code[i + 2][3], "'" + code[i + 2][1].upper() + "'"))
        if up(i) != "SELECT":
            continue
        name_date_parts(code, i, sql, edits)
        j = i + 1 + (up(i + 1) in ("DISTINCT", "ALL"))
        if up(j) != "TOP" or j + 1 >= len(code) or code[j + 1][0] != "num":
            continue
        limit, k = " LIMIT " + code[j + 1][1], j + 2
        if up(k) == "SKIP" and k + 1 < len(code) and code[k + 1][0] == "num":
            limit, k = limit + " OFFSET " + code[k + 1][1], k + 2
        edits.append((code[j][2], code[k - 1][3], ""))
        depth, last = 0, code[k - 1][3]
        for kind2, text2, start2, end2 in code[k:]:
            if text2 == "(":
                depth += 1
            elif text2 == ")":
                depth -= 1
                if depth < 0:
                    break
            elif text2 == ";" and depth == 0:
                break
            last = end2
        edits.append((last, last, limit))
    for start, end, text in sorted(edits, key=lambda e: e[0], reverse=True):
        sql = sql[:start] + text + sql[end:]
    return sql


def name_date_parts(code, i, sql, edits):
    """Names each item of the select list at code[i] that is only MONTH(..), YEAR(..) or DAYOFMONTH(..),
    and writes an item alias = expr as expr AS alias."""
    depth, item, start = 0, [], i + 1
    while start < len(code) and code[start][0] == "word" and code[start][1].upper() in ("DISTINCT", "ALL", "TOP", "SKIP"):
        start += 1 + (code[start][1].upper() in ("TOP", "SKIP"))
    for k in range(start, len(code)):
        text = code[k][1]
        ends = depth == 0 and (text in (",", ")", ";") or (code[k][0] == "word" and text.upper() == "FROM"))
        if ends:
            if len(item) >= 3 and item[0][0] == "word" and item[0][1].upper() in ("MONTH", "YEAR", "DAYOFMONTH") \
                    and item[1][1] == "(" and item[-1][1] == ")" and all(t[1] not in "()" for t in item[2:-1]):
                name = re.sub(r"\s+", "", sql[item[0][2]:item[-1][3]]).lower()
                edits.append((item[-1][3], item[-1][3], ' AS "' + name + '"'))
            if len(item) >= 3 and item[0][0] == "word" and item[1][1] == "=":
                edits.append((item[0][2], item[2][2], ""))
                edits.append((item[-1][3], item[-1][3], " AS " + item[0][1]))
            if text != ",":
                return
            item = []
            continue
        depth += (text == "(") - (text == ")")
        item.append(code[k])


def rewrite_message(kind, body):
    if kind == b"Q":
        text = body[:-1].decode("utf-8", "surrogateescape")
        return rewrite(text).encode("utf-8", "surrogateescape") + b"\0"
    if kind == b"P":
        name_end = body.index(b"\0") + 1
        query_end = body.index(b"\0", name_end)
        text = body[name_end:query_end].decode("utf-8", "surrogateescape")
        return body[:name_end] + rewrite(text).encode("utf-8", "surrogateescape") + body[query_end:]
    return body


async def pipe(reader, writer):
    try:
        while data := await reader.read(65536):
            writer.write(data)
            await writer.drain()
    finally:
        writer.close()


async def client_to_server(reader, client, server):
    try:
        while True:  # startup phase: untyped messages; TLS and GSS encryption are refused
            head = await reader.readexactly(8)
            length, code = struct.unpack("!ii", head)
            rest = await reader.readexactly(length - 8)
            if code in (80877103, 80877104):
                client.write(b"N")
                await client.drain()
                continue
            server.write(head + rest)
            if code == 80877102:  # cancel request: nothing follows
                return
            break
        while True:
            kind = await reader.readexactly(1)
            (length,) = struct.unpack("!i", await reader.readexactly(4))
            body = rewrite_message(kind, await reader.readexactly(length - 4))
            server.write(kind + struct.pack("!i", len(body) + 4) + body)
            await server.drain()
    except (asyncio.IncompleteReadError, ConnectionError):
        pass
    finally:
        server.close()


async def main(listen_port, pg_port):
    async def accept(reader, client):
        try:
            server_reader, server = await asyncio.open_connection("127.0.0.1", pg_port)
        except OSError:
            client.close()
            return
        await asyncio.gather(client_to_server(reader, client, server), pipe(server_reader, client), return_exceptions=True)

    server = await asyncio.start_server(accept, "127.0.0.1", listen_port)
    async with server:
        await server.serve_forever()


if __name__ == "__main__":
    asyncio.run(main(int(sys.argv[1]) if len(sys.argv) > 1 else 6597, int(sys.argv[2]) if len(sys.argv) > 2 else 5432))
