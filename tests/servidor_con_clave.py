# Stand-in SharePoint server for the tests: serves a folder as `python3 -m http.server` does, but,
# as a SharePoint site does, asks for the user's password (HTTP Basic) and answers only
# DOMINIO\usuario with the password "clave".
# python3 servidor_con_clave.py PORT FOLDER
import base64
import functools
import http.server
import sys

CLAVE = 'Basic ' + base64.b64encode('DOMINIO\\usuario:clave'.encode()).decode()


class ConClave(http.server.SimpleHTTPRequestHandler):
    def do_GET(self):
        if self.headers.get('Authorization') != CLAVE:
            self.send_response(401)
            self.send_header('WWW-Authenticate', 'Basic realm="SharePoint"')
            self.send_header('Content-Length', '0')
            self.end_headers()
            return
        super().do_GET()


http.server.ThreadingHTTPServer(('127.0.0.1', int(sys.argv[1])), functools.partial(ConClave, directory=sys.argv[2])).serve_forever()
