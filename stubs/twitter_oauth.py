#!/usr/bin/env python3
"""Stand-in for Twitter's PIN-based OAuth 1.0a sign-in service, so that TopicPicker's re-authentication
runs on a machine that cannot reach Twitter. Not Twitter: it checks no signature and serves nothing else.
It listens on 127.0.0.1 at the port given on its command line:
  POST /oauth/request_token           a fresh request token and secret
  GET  /oauth/authorize?oauth_token=T  a page with a fresh PIN for T (printed here too)
  POST /oauth/access_token            a fresh access token and secret when oauth_token is one it issued and
                                      oauth_verifier is that token's PIN; 401 otherwise
Usage: python3 twitter_oauth.py PORT"""
import http.server
import secrets
import sys
import urllib.parse

pins = {}  # request token it issued -> the PIN its authorize page showed (None before that)


def oauth_params(handler):
    """The oauth_* parameters of a request: from its Authorization header, its query and its form body."""
    params = {}
    header = handler.headers.get("Authorization", "")
    if header.startswith("OAuth "):
        for part in header[len("OAuth "):].split(","):
            key, _, value = part.strip().partition("=")
            params[urllib.parse.unquote(key)] = urllib.parse.unquote(value.strip('"'))
    body = handler.rfile.read(int(handler.headers.get("Content-Length") or 0)).decode()
    for source in (urllib.parse.urlsplit(handler.path).query, body):
        params.update(urllib.parse.parse_qsl(source))
    return params


class Handler(http.server.BaseHTTPRequestHandler):
    def answer(self, status, body, content_type="application/x-www-form-urlencoded"):
        data = body.encode()
        self.send_response(status)
        self.send_header("Content-Type", content_type)
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def do_POST(self):
        path = urllib.parse.urlsplit(self.path).path
        params = oauth_params(self)
        if path == "/oauth/request_token":
            token = secrets.token_hex(16)
            pins[token] = None
            self.answer(200, urllib.parse.urlencode({"oauth_token": token, "oauth_token_secret": secrets.token_hex(16),
                                                     "oauth_callback_confirmed": "true"}))
        elif path == "/oauth/access_token":
            token = params.get("oauth_token")
            if pins.get(token) is None or params.get("oauth_verifier") != pins[token]:
                self.answer(401, "Invalid request token or verifier", "text/plain")
                return
            del pins[token]
            access_token, access_secret = secrets.token_hex(20), secrets.token_hex(20)
            print("access token", access_token, "secret", access_secret, flush=True)
            self.answer(200, urllib.parse.urlencode({"oauth_token": access_token, "oauth_token_secret": access_secret}))
        else:
            self.answer(404, "Not found", "text/plain")

    def do_GET(self):
        url = urllib.parse.urlsplit(self.path)
        token = dict(urllib.parse.parse_qsl(url.query)).get("oauth_token")
        if url.path != "/oauth/authorize" or token not in pins:
            self.answer(404, "Not found", "text/plain")
            return
        pins[token] = "%07d" % secrets.randbelow(10 ** 7)
        print("PIN", pins[token], "for request token", token, flush=True)
        self.answer(200, '<html><body><p>PIN: <code id="pin">%s</code></p></body></html>' % pins[token], "text/html")


server = http.server.ThreadingHTTPServer(("127.0.0.1", int(sys.argv[1])), Handler)
print("Twitter sign-in stand-in listening on port", sys.argv[1], flush=True)
server.serve_forever()
