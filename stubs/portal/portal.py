#!/usr/bin/env python3
"""Stand-in for every server NetworkCheck calls over HTTP, reached as its HTTP proxy (http_proxy).

It stands in for: the help-desk service (Setting's *_Url templates, helper/*.ashx?method=... and
SUHelper/SUControl.aspx?action=...), the update servers (Setting.m_UpdateBaseUrl1..4) and the knowledge
server (KnowledgeHelper), the WAN address lookup (NetTestHelper.WANIP, /cityjson) and the web sites the
speed test times (any other address). Nothing is forwarded: every answer is made here.

  python3 portal.py [port]        (port also from PORTAL_PORT, default 8899; binds 127.0.0.1 only)

Each request is logged as one line to portal.log beside this file. Each help-desk call is appended to
records/<method>.jsonl (one JSON object a line: n, time, client, host, params); IsReviews2 is answered
from those records. Files under data/ give what the servers hand out: data/update/... (newest version,
knowledge files) and data/<method>.txt for the Get... methods (GetUrlsInfo.txt: one "url|name|type" a line).
"""
import json
import os
import re
import sys
import threading
import time
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qsl, urlsplit

HERE = os.path.dirname(os.path.abspath(__file__))
DATA = os.path.join(HERE, "data")
RECORDS = os.path.join(HERE, "records")
LOG = os.path.join(HERE, "portal.log")
LOCK = threading.Lock()
UPDATE_PATH = re.compile(r"^/(?:NetworkCheckUpdate|update/NetWorkCheck)/(.+)$", re.I)


def now():
    return time.strftime("%Y-%m-%d %H:%M:%S")


def read_records(method):
    path = os.path.join(RECORDS, method + ".jsonl")
    if not os.path.exists(path):
        return []
    with open(path, encoding="utf-8") as f:
        return [json.loads(line) for line in f if line.strip()]


def record(method, client, host, params):
    """Appends one call to records/<method>.jsonl and returns its number there (from 1)."""
    with LOCK:
        os.makedirs(RECORDS, exist_ok=True)
        n = len(read_records(method)) + 1
        entry = {"n": n, "time": now(), "client": client, "host": host, "params": params}
        with open(os.path.join(RECORDS, method + ".jsonl"), "a", encoding="utf-8") as f:
            f.write(json.dumps(entry, ensure_ascii=False) + "\n")
        return n


def to_int(text):
    try:
        return int(text)
    except ValueError:
        return 0


def is_reviews(params):
    """IsReviews2: the newest fault this user reported by the QR code (SubmitErrorRecord, 0=school
    code, 1=account, as UrlHelper.GetQRCodeUrl fills them) that no review (Reviews, id=...) has answered,
    as CommentHelper.InitUserInfo reads it ("id_type_age_sex_school_profession_grade": the portal holds
    no profile fields, so the id alone); "0" when there is none."""
    su, sc = params.get("suAccountNO", ""), params.get("schoolCode", "")
    reviewed = max([to_int(r["params"].get("id", "")) for r in read_records("Reviews")
                    if (r["params"].get("suAccountNO"), r["params"].get("schoolCode")) == (su, sc)] + [0])
    waiting = [r["n"] for r in read_records("SubmitErrorRecord")
               if (r["params"].get("1"), r["params"].get("0")) == (su, sc) and r["n"] > reviewed]
    return str(waiting[-1]) if waiting else "0"


def data_file(*parts):
    path = os.path.normpath(os.path.join(DATA, *parts))
    if not path.startswith(DATA + os.sep) or not os.path.isfile(path):
        return None
    with open(path, "rb") as f:
        return f.read()


def page(title, text):
    return ("<html><head><meta charset=\"utf-8\"><title>%s</title></head><body><p>%s</p></body></html>"
            % (title, text)).encode("utf-8"), "text/html; charset=utf-8"


class Handler(BaseHTTPRequestHandler):
    protocol_version = "HTTP/1.1"

    def log_message(self, fmt, *args):
        pass

    def do_CONNECT(self):
        self.answer(405, b"no tunnels: the portal forwards nothing", "text/plain")

    def do_HEAD(self):
        self.handle_any(False)

    def do_GET(self):
        self.handle_any(True)

    def do_POST(self):
        self.handle_any(True)

    def handle_any(self, with_body):
        url = urlsplit(self.path)
        host = url.hostname or (self.headers.get("Host") or "").split(":")[0]
        path = re.sub("/+", "/", url.path or "/")
        params = dict(parse_qsl(url.query, keep_blank_values=True))
        length = int(self.headers.get("Content-Length") or 0)
        if length:
            params.update(parse_qsl(self.rfile.read(length).decode("utf-8", "replace"), keep_blank_values=True))
        method = re.sub(r"\W", "_", params.get("method") or params.get("action") or "")
        client = self.client_address[0]
        status, ctype = 200, "text/plain; charset=utf-8"
        upd = UPDATE_PATH.match(path)

        if path.lower().endswith("/cityjson"):
            # NetTestHelper.WANIP takes the text between the second pair of quotes.
            body = ('var returnCitySN = {"cip": "%s", "cid": "00", "cname": "loopback"};' % client).encode()
            ctype = "application/javascript; charset=utf-8"
        elif upd:
            body = data_file("update", *upd.group(1).split("/"))
            if body is None:
                status, body = 404, b"not found"
        elif method and re.search(r"\.as[hp]x$", path, re.I):
            n = record(method, client, host, params)
            if method == "IsReviews2":
                body = is_reviews(params).encode()
            elif method == "SubmitErrorRecord":
                body, ctype = page("报障", "故障已记录，编号 %d" % n)
            elif method.startswith("Get"):
                body = data_file(method + ".txt")
                if body is None:
                    status, body = 404, b"no data"
                elif method == "GetUrlsInfo":
                    lines = body.decode("utf-8").splitlines()
                    body = ";".join(l.strip() for l in lines if l.strip() and not l.startswith("#")).encode()
            else:
                body = b"true"
        else:
            body, ctype = page(host, "%s%s" % (host, path))
        self.answer(status, body, ctype, with_body)

    def answer(self, status, body, ctype, with_body=True):
        self.send_response(status)
        self.send_header("Content-Type", ctype)
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        if with_body:
            self.wfile.write(body)
        line = "%s %s %s %s -> %d %s\n" % (now(), self.client_address[0], self.command, self.path, status,
                                          body[:60].decode("utf-8", "replace").replace("\n", " "))
        with LOCK:
            with open(LOG, "a", encoding="utf-8") as f:
                f.write(line)


def main():
    port = int(sys.argv[1] if len(sys.argv) > 1 else os.environ.get("PORTAL_PORT", "8899"))
    server = ThreadingHTTPServer(("127.0.0.1", port), Handler)
    sys.stderr.write("portal: listening on 127.0.0.1:%d, log %s\n" % (port, LOG))
    try:
        server.serve_forever()
    except KeyboardInterrupt:
        pass


if __name__ == "__main__":
    main()
