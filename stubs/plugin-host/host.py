#!/usr/bin/env python3
"""Stand-in for the plugin host http://www.plugin-host.example/ControlServer/ that the plugin manager downloads from.
A plain file host: it serves the files of the folder beside it (ControlServer/...) on 127.0.0.1, also to requests
sent to it as a proxy, which carry the whole URL (only its path is used).
Usage: host.py COMMAND [ARG...] runs COMMAND with http_proxy pointed at this host, and stops when it ends."""
import functools, http.server, os, subprocess, sys, threading, urllib.parse


class Handler(http.server.SimpleHTTPRequestHandler):
    def translate_path(self, path):
        return super().translate_path(urllib.parse.urlsplit(path).path)


here = os.path.dirname(os.path.abspath(__file__))
server = http.server.ThreadingHTTPServer(('127.0.0.1', 0), functools.partial(Handler, directory=here))
threading.Thread(target=server.serve_forever, daemon=True).start()
env = dict(os.environ, http_proxy='http://127.0.0.1:%d' % server.server_port)
sys.exit(subprocess.call(sys.argv[1:], env=env))
