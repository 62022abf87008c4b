#!/usr/bin/env python3
"""Stand-in for the licence server, on 127.0.0.1 (port as an argument, 8088 by default).

POST /sn/vl (registration) always refuses, with the JSON the program reads: oc is
OperationCode.snInvalid (500302). POST /pc/log (the usage report sent at every start) is
accepted. Each request is printed. The program reaches it through http_proxy."""
import json
import sys
from http.server import BaseHTTPRequestHandler, HTTPServer
from urllib.parse import urlparse

SN_INVALID = 500302
RESPONSE_SUCCESS = 1


class Handler(BaseHTTPRequestHandler):
    def do_POST(self):
        path = urlparse(self.path).path
        body = self.rfile.read(int(self.headers.get("Content-Length") or 0)).decode("utf-8", "replace")
        print(f"POST {path} {body}", flush=True)
        if path.endswith("/sn/vl"):
            answer = {"oc": SN_INVALID, "body": None, "msg": "registration code refused"}
        elif path.endswith("/pc/log"):
            answer = {"oc": RESPONSE_SUCCESS, "body": None, "msg": "ok"}
        else:
            self.send_error(404)
            return
        data = json.dumps(answer).encode()
        self.send_response(200)
        self.send_header("Content-Type", "application/json;charset=UTF-8")
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)


if __name__ == "__main__":
    port = int(sys.argv[1]) if len(sys.argv) > 1 else 8088
    print(f"licence server stand-in on 127.0.0.1:{port}", flush=True)
    HTTPServer(("127.0.0.1", port), Handler).serve_forever()
