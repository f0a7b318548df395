#!/usr/bin/env python3
"""Device stand-in for the PRS program: one serial device on a pseudo terminal.

    python3 stubs/device.py MODE PORT [options]

MODE is the device the program talks to:
  gsm     the GSM gateway (EMailForm): ESC, "NAME?" and "NAME=" / "VALUE" for ten settings
  nrt     the NRT's announcement memory (RecorderForm): @77 / @75 / @82, SYN, 256-byte chunks
  prg     the operating panel (TerminalForm): STX, ESC - + ENTER, display ended by DC1, ETX
  xmodem  the firmware receiver (XmodemForm): classic XMODEM with an 8-bit sum
PORT (such as /dev/ttyUSB0) is linked to the pseudo terminal; a real device there is never
replaced. It serves until it is ended, across the program opening and closing the port.
"""
import argparse
import os
import select
import signal
import sys
import time
import tty

SOH, STX, ETX, EOT, ACK, DC1, NAK, SYN, ESC = 1, 2, 3, 4, 6, 17, 21, 22, 27


class Gsm:
    """Settings last while the stand-in runs; apn is written as an index, read as a short name."""
    NAMES = ("email", "smsubj", "smtps", "smtpb", "smtpa", "smtpp", "apnn", "apnu", "apnp", "apn")
    APN = ("T-Mobile D", "T-Mobile A", "vodafone.de", "Benutzerdef.", "QuaroRio")

    def __init__(self, send, args):
        self.send = send
        self.values = dict.fromkeys(self.NAMES, "")
        self.values["apn"] = self.APN[3]
        self.line = ""
        self.pending = None

    def feed(self, data):
        for b in data:
            if b == ESC:
                self.line, self.pending = "", None
                self.send(b"GSM-Gateway\r\n")
            elif b != 13:
                self.line += chr(b)
            else:
                line, self.line = self.line, ""
                name = line[:-1]
                if self.pending:
                    if self.pending == "apn" and line in ("0", "1", "2", "3", "4"):
                        line = self.APN[int(line)]
                    self.values[self.pending], self.pending = line, None
                    self.send(b"OK\r\n")
                elif name in self.values and line.endswith("?"):
                    self.send(self.values[name].encode("latin-1") + b"\r\n")
                elif name in self.values and line.endswith("="):
                    self.pending = name

    def tick(self, now):
        pass


class Prg:
    """A panel with a short menu: + and - choose an entry, ENTER changes its value, ESC goes back."""
    MENU = (("Lautstaerke", 0, 9), ("Klingelzeit s", 5, 60), ("Wahlversuche", 1, 9))

    def __init__(self, send, args):
        self.send = send
        self.values = [5, 20, 3]
        self.entry = 0
        self.edit = False
        self.session = False

    def display(self):
        name, low, high = self.MENU[self.entry]
        value = self.values[self.entry]
        second = "Aendern: %d" % value if self.edit else "%d/%d Wert: %d" % (self.entry + 1, len(self.MENU), value)
        self.send(("%s\r\n%s" % (name, second)).encode("ascii") + bytes([DC1]))

    def feed(self, data):
        for b in data:
            if b == STX:
                self.session, self.entry, self.edit = True, 0, False
            elif b == ETX or not self.session:
                self.session = False
                continue
            elif b in (ord("+"), ord("-")):
                step = 1 if b == ord("+") else -1
                if self.edit:
                    name, low, high = self.MENU[self.entry]
                    self.values[self.entry] = min(high, max(low, self.values[self.entry] + step))
                else:
                    self.entry = (self.entry + step) % len(self.MENU)
            elif b == 13:
                self.edit = not self.edit
            elif b == ESC:
                self.edit = False
            else:
                continue
            self.display()

    def tick(self, now):
        pass


class Nrt:
    """Announcement memory: each announcement's bytes go to a file in the folder --dir."""
    FILES = {"@77": "identifikation.raw", "@75": "aufbau.raw", "@82": "stoerung.raw"}
    ERROR = 24  # memory full

    def __init__(self, send, args):
        self.send = send
        self.folder = args.dir
        self.capacity = args.capacity
        self.line = ""
        self.file = None
        self.data = None
        self.chunk = bytearray()
        self.last = 0

    def feed(self, data):
        self.last = time.monotonic()
        for b in data:
            if self.data is not None:
                self.chunk.append(b)
                if len(self.chunk) == 256:
                    self.store()
            elif b == SYN and self.file:
                self.data = bytearray()
                self.send(bytes([SYN]))
            elif b == 13:
                self.file, self.line = self.FILES.get(self.line), ""
            else:
                self.line += chr(b)

    def store(self):
        if len(self.data) + len(self.chunk) > self.capacity:
            self.send(bytes([self.ERROR]))
            self.data = self.file = None
        else:
            self.data += self.chunk
            self.send(bytes([ACK]))
        self.chunk = bytearray()

    def tick(self, now):
        if self.data is None:
            return
        if self.chunk and now - self.last > 0.2:
            self.store()
        if self.data is not None and now - self.last > 1.0:
            with open(os.path.join(self.folder, self.file), "wb") as f:
                f.write(self.data)
            self.data = self.file = None


class Xmodem:
    """XMODEM receiver: NAK every second while idle; the file goes to --out (padding included)."""

    def __init__(self, send, args):
        self.send = send
        self.out = args.out
        self.reset()
        self.next_nak = 0
        self.last = 0

    def reset(self):
        self.buffer = bytearray()
        self.data = bytearray()
        self.expected = 1
        self.active = False

    def feed(self, data):
        self.last = time.monotonic()
        self.buffer += data
        while self.buffer:
            if self.buffer[0] == EOT:
                with open(self.out, "wb") as f:
                    f.write(self.data)
                self.reset()
                self.send(bytes([ACK]))
            elif self.buffer[0] == SOH:
                if len(self.buffer) < 132:
                    return
                block = self.buffer[:132]
                del self.buffer[:132]
                self.active = True
                number, payload = block[1], block[3:131]
                if number + block[2] != 255 or sum(payload) & 0xFF != block[131]:
                    self.send(bytes([NAK]))
                elif number == self.expected & 0xFF:
                    self.data += payload
                    self.expected += 1
                    self.send(bytes([ACK]))
                elif number == (self.expected - 1) & 0xFF:
                    self.send(bytes([ACK]))
                else:
                    self.send(bytes([NAK]))
            else:
                del self.buffer[0]

    def tick(self, now):
        if (self.active or self.buffer) and now - self.last > 3:
            self.reset()
        if not self.active and now >= self.next_nak:
            self.send(bytes([NAK]))
            self.next_nak = now + 1


MODES = {"gsm": Gsm, "nrt": Nrt, "prg": Prg, "xmodem": Xmodem}


def open_port(path):
    """A pseudo terminal in raw mode, linked to path; the slave stays open here so that the
    program can open and close it."""
    if os.path.lexists(path) and not (os.path.islink(path) and os.readlink(path).startswith("/dev/pts/")):
        sys.exit("%s is a real device; it is left alone" % path)
    master, slave = os.openpty()
    tty.setraw(slave)
    os.set_blocking(master, False)
    if os.path.lexists(path):
        os.unlink(path)
    os.symlink(os.ttyname(slave), path)
    return master, slave


def main():
    parser = argparse.ArgumentParser(description="Device stand-in for the PRS program.")
    parser.add_argument("mode", choices=sorted(MODES))
    parser.add_argument("port", help="the name the program sees, such as /dev/ttyUSB0")
    parser.add_argument("--out", default="firmware.bin", help="xmodem: file for the received data")
    parser.add_argument("--dir", default=".", help="nrt: folder for the announcements")
    parser.add_argument("--capacity", type=int, default=1 << 24, help="nrt: memory size in bytes")
    args = parser.parse_args()
    master, slave = open_port(args.port)

    def send(data):
        try:
            os.write(master, data)
        except BlockingIOError:
            pass

    device = MODES[args.mode](send, args)
    signal.signal(signal.SIGTERM, lambda *_: sys.exit(0))
    try:
        while True:
            if select.select([master], [], [], 0.05)[0]:
                device.feed(os.read(master, 4096))
            device.tick(time.monotonic())
    except KeyboardInterrupt:
        pass
    finally:
        os.unlink(args.port)


if __name__ == "__main__":
    main()
