#!/usr/bin/env python3
# Stand-in for the SMTP server the Manager mails the change log to (port 25): Debian's aiosmtpd,
# keeping every mail in a Maildir. Mono's System.Web.Mail sends an HTML body as one line, which
# the servers of the day accepted, so lines are not held to RFC 5321's 1000 characters here.
#   /usr/bin/python3 smtp.py 127.0.0.1 25 <maildir>
import sys, time
from aiosmtpd.controller import Controller
from aiosmtpd.handlers import Mailbox
from aiosmtpd.smtp import SMTP

SMTP.line_length_limit = 1 << 20
controller = Controller(Mailbox(sys.argv[3]), hostname=sys.argv[1], port=int(sys.argv[2]))
controller.start()
while True:
	time.sleep(3600)
