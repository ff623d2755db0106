#!/usr/bin/env python3
# Stand-in for Exchange 2000/2003 (not the product): the public free/busy page and a person's
# calendar page, computed from a plain appointment file that is read again on every request.
#   python3 exchange.py [--address 127.0.0.1] [--port 8081] [--calendar calendar.txt] --cert cert.pem --key key.pem
# Served over HTTPS with the given certificate.
# GET /public/?Cmd=freebusy&start=...Z&end=...Z&interval=30&u=SMTP:<mail>
#   -> <a:response xmlns:a="WM"> with one a:item (a:email, a:fbdata: one digit per interval,
#      0 free, 1 tentative, 2 busy, 3 out of office); no item for an address without appointments.
# GET /exchange/<alias>/Calendar -> the appointments of the mailbox <alias>@...
# Appointment lines: mail, start, end, status (Tentative, Busy or OOF), subject; separated by tabs.
# Start and end are local times, "HH:MM" for every day or "YYYY-MM-DDTHH:MM" for one day.
import argparse, datetime, html, http.server, ssl, urllib.parse

STATUS = {"tentative": 1, "busy": 2, "oof": 3}

def appointments(path, day):
	result = []
	with open(path, encoding="utf-8") as f:
		for line in f:
			parts = line.rstrip("\n").split("\t")
			if line.startswith("#") or len(parts) < 4:
				continue
			def at(text):
				if "T" in text:
					return datetime.datetime.fromisoformat(text)
				return datetime.datetime.combine(day, datetime.time.fromisoformat(text))
			start, end = at(parts[1]), at(parts[2])
			result.append((parts[0].lower(), start.astimezone(datetime.timezone.utc), end.astimezone(datetime.timezone.utc),
				STATUS.get(parts[3].lower(), 2), parts[4] if len(parts) > 4 else ""))
	return result

def freebusy(path, mail, start, end, interval):
	found = []
	day = start.astimezone().date()
	while day <= end.astimezone().date():
		found += [a for a in appointments(path, day) if a[0] == mail.lower()]
		day += datetime.timedelta(days=1)
	if not found:
		return None
	digits, slot = "", start
	while slot < end:
		following = slot + interval
		digits += str(max([a[3] for a in found if a[1] < following and a[2] > slot] or [0]))
		slot = following
	return digits

class Handler(http.server.BaseHTTPRequestHandler):
	def do_GET(self):
		url = urllib.parse.urlparse(self.path)
		query = urllib.parse.parse_qs(url.query)
		if url.path.rstrip("/") == "/public" and query.get("Cmd") == ["freebusy"]:
			utc = lambda s: datetime.datetime.strptime(s, "%Y-%m-%dT%H:%M:%SZ").replace(tzinfo=datetime.timezone.utc)
			mail = query["u"][0].split(":", 1)[-1]
			data = freebusy(self.server.calendar, mail, utc(query["start"][0]), utc(query["end"][0]),
				datetime.timedelta(minutes=int(query["interval"][0])))
			item = "" if data is None else ("<a:item><a:displayname>%s</a:displayname><a:email type=\"SMTP\">%s</a:email>"
				"<a:type>1</a:type><a:fbdata>%s</a:fbdata></a:item>" % (html.escape(mail), html.escape(mail), data))
			self.reply("text/xml", "<?xml version=\"1.0\"?><a:response xmlns:a=\"WM\"><a:recipients>%s</a:recipients></a:response>" % item)
		elif url.path.startswith("/exchange/") and url.path.rstrip("/").endswith("/Calendar"):
			alias = urllib.parse.unquote(url.path.split("/")[2]).lower()
			today = datetime.date.today()
			rows = "".join("<tr><td>%s</td><td>%s</td><td>%s</td></tr>" % (a[1].astimezone().strftime("%m/%d %H:%M"),
				a[2].astimezone().strftime("%H:%M"), html.escape(a[4]))
				for a in sorted(appointments(self.server.calendar, today), key=lambda a: a[1]) if a[0].split("@")[0] == alias)
			self.reply("text/html; charset=utf-8", "<html><head><meta charset=\"utf-8\"><title>%s - 予定表</title></head><body>"
				"<h3>%s の予定表</h3><table border=\"1\"><tr><th>開始</th><th>終了</th><th>件名</th></tr>%s</table></body></html>"
				% (html.escape(alias), html.escape(alias), rows))
		else:
			self.send_error(404)

	def reply(self, type, text):
		body = text.encode("utf-8")
		self.send_response(200)
		self.send_header("Content-Type", type)
		self.send_header("Content-Length", str(len(body)))
		self.end_headers()
		self.wfile.write(body)

parser = argparse.ArgumentParser()
parser.add_argument("--address", default="127.0.0.1")
parser.add_argument("--port", type=int, default=8081)
parser.add_argument("--calendar", default="calendar.txt")
parser.add_argument("--cert", required=True)
parser.add_argument("--key", required=True)
args = parser.parse_args()
server = http.server.ThreadingHTTPServer((args.address, args.port), Handler)
context = ssl.SSLContext(ssl.PROTOCOL_TLS_SERVER)
context.load_cert_chain(args.cert, args.key)
server.socket = context.wrap_socket(server.socket, server_side=True)
server.calendar = args.calendar
server.serve_forever()
