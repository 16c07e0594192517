# Mono's SmtpClient ignores web.config's deliveryMethod and pickup folder and always sends to
# the SMTP host it names. This is that host: it takes the mail on 127.0.0.1 and writes each one
# to the pickup folder as a .eml file, as .NET's SpecifiedPickupDirectory would.
# usage: python3 smtp-pickup.py ADDRESS PORT FOLDER
import asyncore, os, smtpd, sys, uuid


class Pickup(smtpd.SMTPServer):
    def process_message(self, peer, mailfrom, rcpttos, data, **kwargs):
        head = "X-Sender: %s\r\n" % mailfrom
        head += "".join("X-Receiver: %s\r\n" % to for to in rcpttos)
        with open(os.path.join(sys.argv[3], "%s.eml" % uuid.uuid4()), "wb") as f:
            f.write(head.encode() + data)


Pickup((sys.argv[1], int(sys.argv[2])), None, decode_data=False)
asyncore.loop()
