#!/usr/bin/env python3
"""Stand-in for the installer's update server (http://updates.fenmevex.example/updates5/),
which these machines cannot reach.

    python3 stubs/updateserver.py FOLDER PORT

Serves the files under FOLDER over HTTP on 127.0.0.1:PORT. The installer reaches it as a
proxy (http_proxy, or WebRequest.DefaultWebProxy in a test), so requests come in proxy form,
GET http://updates.fenmevex.example/updates5/MEDEDI.EXE, and the URL's path is looked up under
FOLDER (FOLDER/updates5/MEDEDI.EXE). A request for X.MD5 gets FOLDER's own X.MD5 file where
there is one, else the MD5 of X as FileDownload compares it: upper-case hex pairs joined by '-'.
Anything else is answered 404.
"""
import hashlib
import os
import sys
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import unquote, urlsplit


class UpdateHandler(BaseHTTPRequestHandler):
    def do_GET(self):
        path = os.path.join(self.server.folder, unquote(urlsplit(self.path).path).lstrip("/"))
        if os.path.isfile(path):
            with open(path, "rb") as f:
                body = f.read()
        elif path.upper().endswith(".MD5") and os.path.isfile(path[:-4]):
            with open(path[:-4], "rb") as f:
                body = "-".join("%02X" % b for b in hashlib.md5(f.read()).digest()).encode()
        else:
            self.send_error(404)
            return
        self.send_response(200)
        self.send_header("Content-Type", "application/octet-stream")
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)


if __name__ == "__main__":
    server = ThreadingHTTPServer(("127.0.0.1", int(sys.argv[2])), UpdateHandler)
    server.folder = sys.argv[1]
    server.serve_forever()
