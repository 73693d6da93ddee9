#!/usr/bin/env python3
"""Stand-in for the link-file server (www.mapcut.example) that publicfunction.LoadXML reads at
start. It serves mapcutsteup.xml, kept beside this file, on 127.0.0.1:PORT (8089 unless given).
The program reaches it unchanged as its HTTP proxy:
    python3 stubs/linkserver.py 8089 &
    http_proxy=http://127.0.0.1:8089 MONO_IOMAP=all mono src/client/bin/Debug/net48/client.exe
"""
import http.server
import os
import sys

LINK_FILE = os.path.join(os.path.dirname(os.path.abspath(__file__)), "mapcutsteup.xml")


class Handler(http.server.BaseHTTPRequestHandler):
    def do_GET(self):
        # As a proxy it is asked for the whole address, http://www.mapcut.example/mapcutsteup.xml.
        if not self.path.split("?")[0].endswith("/mapcutsteup.xml"):
            self.send_error(404)
            return
        with open(LINK_FILE, "rb") as f:
            body = f.read()
        self.send_response(200)
        self.send_header("Content-Type", "text/xml; charset=utf-8")
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)


port = int(sys.argv[1]) if len(sys.argv) > 1 else 8089
http.server.HTTPServer(("127.0.0.1", port), Handler).serve_forever()
