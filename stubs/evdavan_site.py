"""Stand-in for the EvdaVan site, which can't be reached here: serves its list and user records
from evdavan_site.json. Start: python3 stubs/evdavan_site.py [port] (8750 when none is given)."""
import json, os, sys
from http.server import BaseHTTPRequestHandler, HTTPServer
from urllib.parse import urlparse, parse_qs

DATA = json.load(open(os.path.join(os.path.dirname(os.path.abspath(__file__)), "evdavan_site.json"), encoding="utf-8"))
PAGE_SIZE = 2


class Site(BaseHTTPRequestHandler):
    def do_GET(self):
        url = urlparse(self.path)
        if url.path == "/api/items":
            query = parse_qs(url.query)
            ids = DATA["categories"].get(query.get("category", [""])[0], [])
            page = int(query.get("page", ["1"])[0])
            items = [{"user_id": i, "title": DATA["users"][str(i)]["name"]} for i in ids[(page - 1) * PAGE_SIZE:page * PAGE_SIZE]]
            return self.answer(200, {"data": items})
        user = DATA["users"].get(url.path[len("/api/users/"):]) if url.path.startswith("/api/users/") else None
        self.answer(200, {"data": user}) if user else self.answer(404, {"error": "not found"})

    def answer(self, status, body):
        data = json.dumps(body).encode("utf-8")
        self.send_response(status)
        self.send_header("Content-Type", "application/json; charset=utf-8")
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)


if __name__ == "__main__":
    HTTPServer(("127.0.0.1", int(sys.argv[1]) if len(sys.argv) > 1 else 8750), Site).serve_forever()
