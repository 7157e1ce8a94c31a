#!/usr/bin/env python3
"""Stand-in for updater's update and download servers, used as the HTTP proxy (http_proxy) on 127.0.0.1.

It answers program/program.xml and program/quick.xml from stubs/program/, each download link of the
patch database with the stand-in hotfix package, and anything else with 404.
Usage: server.py PORT PACKAGE DATABASE
"""
import base64, http.server, os, sqlite3, sys, urllib.parse

here = os.path.dirname(os.path.abspath(__file__))
port, package, database = int(sys.argv[1]), sys.argv[2], sys.argv[3]
links = set()
for (link,) in sqlite3.connect(database).execute('SELECT downlink FROM system'):
    address = base64.b64decode(link).decode()
    parts = urllib.parse.urlsplit(address if '://' in address else 'http://' + address)
    links.add(parts.netloc + parts.path)


class Handler(http.server.BaseHTTPRequestHandler):
    def do_GET(self):
        parts = urllib.parse.urlsplit(self.path)
        if parts.netloc + parts.path in links:
            path = package
        elif parts.path in ('/program/program.xml', '/program/quick.xml'):
            path = os.path.join(here, parts.path.lstrip('/'))
        else:
            return self.send_error(404)
        with open(path, 'rb') as f:
            body = f.read()
        self.send_response(200)
        self.send_header('Content-Length', str(len(body)))
        self.end_headers()
        self.wfile.write(body)


http.server.ThreadingHTTPServer(('127.0.0.1', port), Handler).serve_forever()
