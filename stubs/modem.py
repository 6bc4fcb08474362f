# Stand-in for the GSM modem: plays it on a pseudo-terminal linked at the path given.
import os, pty, sys, tty

master, slave = pty.openpty()
tty.setraw(slave)
os.symlink(os.ttyname(slave), sys.argv[1])
count = 0
line = b""
while True:
    c = os.read(master, 1)
    if c not in (b"\r", b"\x1a"):
        line += c
        continue
    print(line.decode(), flush=True)
    if c == b"\x1a":
        count += 1
        os.write(master, b"\r\n+CMGS: %d\r\n\r\nOK\r\n" % count)
    elif line.startswith(b"AT+CMGS="):
        os.write(master, b"\r\n> ")
    elif line.startswith(b"AT"):
        os.write(master, b"\r\nOK\r\n")
    line = b""
