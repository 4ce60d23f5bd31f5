#!/usr/bin/env python3
"""Stand-in for NCOM and NCAN device servers on the LAN (not a real device).

One process plays several devices. Each keeps its state laid out as its 784-byte locator reply
and answers from it: the UDP locator and configuration frame on port 3017, the web server on
port 80 (CGI pages and the POST commands behind HTTP Basic) and the firmware update port 1325.
Every request is logged in one line.

usage: ncom_device.py --log FILE --store DIR DEVICE...
DEVICE is IP,ID0,ID1,NAME[,USER:PASS[,OPTIONS]]; ID0 and ID1 are hex, OPTIONS is a '+' list of
'dhcp' (address type DHCP/AutoIP) and 'udp' (udp flag 161, UDP packet size 128 and timeout 50 on
port 1, port 2 in UDP multicast mode).
"""
import argparse
import base64
import http.server
import os
import socket
import socketserver
import struct
import threading
import urllib.parse

REPLY_LEN = 784
PORT_LEN = 38
CAN_IDS = (0x31, 0x33, 0x37)
CAN_RATES = [10, 20, 50, 100, 125, 250, 500, 800, 1000, 9]
NET_CODES = {0: 32, 1: 0, 2: 1, 3: 4, 4: 5, 5: 2, 6: 16, 7: 17}
CMD_SYNC_PACKNO, CMD_RUN_LDROM, CMD_GET_FILENAME, CMD_GET_FILEDATA = 164, 172, 179, 180

log_lock = threading.Lock()
log_file = None


def log(dev, what, values=""):
    with log_lock:
        log_file.write("%s %s %s\n" % (dev.name if dev else "-", what, values))
        log_file.flush()


def ip_bytes(text):
    return bytes(int(p) for p in text.split("."))


class Device:
    def __init__(self, spec):
        parts = spec.split(",")
        self.ip = parts[0]
        self.id = bytes([int(parts[1], 16), int(parts[2], 16)])
        self.name = parts[3]
        self.login = parts[4] if len(parts) > 4 and parts[4] else "admin:admin"
        self.options = parts[5].split("+") if len(parts) > 5 else []
        self.lock = threading.Lock()
        self.update_open = threading.Event()
        self.factory()

    def factory(self):
        ip = ip_bytes(self.ip)
        s = bytearray(REPLY_LEN)
        s[3:5] = self.id
        s[5:9] = struct.pack("<I", 100000 + ip[2] * 256 + ip[3])
        s[9:13] = ip
        s[13:19] = bytes([0x02, 0x00]) + ip
        s[19:23] = struct.pack("<I", 213)
        s[23:23 + len(self.name)] = self.name.encode()
        s[63] = 0x00 if "dhcp" in self.options else 0x80
        s[64:68] = ip[::-1]
        s[68:72] = bytes([254]) + ip[2::-1]
        s[72:76] = bytes([0, 255, 255, 255])
        can = self.id[0] in CAN_IDS
        for port in range(16):
            p = 76 + port * PORT_LEN
            if can:
                s[p:p + 11] = bytes([1, 6]) + struct.pack("<II", 0x7FF, 0) + bytes([0])
            else:
                s[p] = 0 if self.id[1] in (0xC2, 0xC7) else 8
                s[p + 1:p + 9] = struct.pack("<I", 115200) + bytes([8, 1, 1, 1])
            n = p + (11 if can else 9)
            s[n + 4:n + 6] = struct.pack("<H", 4001 + port)
            s[n + 24] = 4
        if "udp" in self.options:
            s[684] = 161
            s[685:689] = struct.pack("<HH", 128, 50)
            n = 76 + PORT_LEN + 9
            s[n + 24] = 2 | 8
            s[n + 12:n + 14] = struct.pack("<H", 5001)
            s[n + 20:n + 24] = ip_bytes("239.1.1.1")[::-1]
        self.state = s

    def reply(self):
        with self.lock:
            r = bytearray(self.state)
        r[783] = (-sum(r[0:782])) & 0xFF
        return bytes(r)

    def current_name(self):
        return bytes(self.state[23:63]).split(b"\0")[0].decode("utf-8", "replace")

    def set_name(self, name):
        self.state[23:63] = name.encode()[:40].ljust(40, b"\0")

    def net_offset(self, port):
        return 76 + port * PORT_LEN + (11 if self.id[0] in CAN_IDS else 9)


class LocatorHandler(socketserver.BaseRequestHandler):
    def handle(self):
        data, sock = self.request
        if data == bytes([0xFF, 0x04, 0xE2, 0x1B]):
            for dev in self.server.devices:
                sock.sendto(dev.reply(), self.client_address)
                log(dev, "locator", "to %s:%d" % self.client_address)
        elif len(data) == REPLY_LEN and data[0:4] == bytes([0xFF, 0xFF, 0xC3, 0x1B]):
            target = ".".join(str(b) for b in data[9:13])
            dev = next((d for d in self.server.devices if d.ip == target), None)
            if dev is None or sum(data) & 0xFF:
                log(dev, "config-frame ignored", "ip=%s sum=%d" % (target, sum(data) & 0xFF))
                return
            with dev.lock:
                dev.state[23:76] = data[23:76]
                dev.state[76:684] = data[76:684]
            log(dev, "config-frame", "name=%s flag=%d static=%s" % (
                dev.current_name(), data[63], ".".join(str(b) for b in data[67:63:-1])))
        else:
            log(None, "locator ignored", "%d bytes from %s:%d" % ((len(data),) + self.client_address))


class WebHandler(http.server.BaseHTTPRequestHandler):
    protocol_version = "HTTP/1.0"

    def log_message(self, *args):
        pass

    def device(self):
        return self.server.device

    def send(self, code, body, headers=()):
        data = body.encode()
        self.send_response(code)
        for h in headers:
            self.send_header(*h)
        self.send_header("Content-Type", "text/html")
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def do_GET(self):
        dev = self.device()
        url = urllib.parse.urlsplit(self.path)
        q = {k: v[-1] for k, v in urllib.parse.parse_qs(url.query, keep_blank_values=True).items()}
        page = url.path.lstrip("/")
        log(dev, "GET /" + page, url.query)
        with dev.lock:
            if page == "":
                pass
            elif page == "misc.cgi":
                dev.set_name(q.get("modname", ""))
            elif page == "ip.cgi":
                self.ip_cgi(dev, q)
            elif page == "serial.cgi":
                p = 76 + int(q["port"]) * PORT_LEN
                dev.state[p] = int(q["md"])
                dev.state[p + 1:p + 9] = struct.pack("<I", int(q["br"])) + bytes(
                    [int(q["bc"]), int(q["parity"]), int(q["stop"]), int(q["flow"])])
            elif page == "can.cgi":
                p = 76 + int(q["port"]) * PORT_LEN
                dev.state[p] = int(q["md"])
                dev.state[p + 1] = CAN_RATES.index(int(q["br"]))
                dev.state[p + 2:p + 10] = struct.pack("<II", int(q["acpmsk"], 16), int(q["acpflt"], 16))
                dev.state[p + 10] = int(q["ts"])
            elif page == "config.cgi":
                self.config_cgi(dev, q)
            elif page == "reboot.cgi":
                log(dev, "reboot")
            elif page == "defaults.cgi":
                dev.factory()
                log(dev, "factory defaults")
            else:
                self.send(404, "not found")
                return
        self.send(200, "<html><body>%s %s</body></html>" % (dev.current_name(), dev.ip))

    def ip_cgi(self, dev, q):
        if q.get("staticip") == "1":
            dev.state[63] = 0x80
            for off, key in ((64, "sip"), (68, "gip"), (72, "mip")):
                dev.state[off:off + 4] = bytes(int(q[key + str(i)]) for i in (4, 3, 2, 1))
        else:
            dev.state[63] = 0

    def config_cgi(self, dev, q):
        n = dev.net_offset(int(q["port"]))
        s = dev.state
        if "pmode" in q:
            s[n + 24] = NET_CODES[int(q["pmode"])] | (8 if q.get("muti") == "1" else 0)
        for key, off in (("telnetlp", 4), ("telnetrp", 6), ("udplp", 12), ("udprp", 14), ("telnetk", 25)):
            if key in q:
                s[n + off:n + off + 2] = struct.pack("<H", int(q[key]))
        if "telnett" in q:
            s[n:n + 4] = struct.pack("<I", int(q["telnett"]))
        for key, off in (("telnetip", 8), ("udpip", 16), ("mutiip", 20)):
            if key + "1" in q:
                s[n + off:n + off + 4] = bytes(int(q[key + str(i)]) for i in (4, 3, 2, 1))
        u = 685 + int(q["port"]) * 4
        if "nbufl" in q:
            s[u:u + 2] = struct.pack("<H", int(q["nbufl"]))
        if "ntime" in q:
            s[u + 2:u + 4] = struct.pack("<H", int(q["ntime"]))

    def do_POST(self):
        dev = self.device()
        body = self.rfile.read(int(self.headers.get("Content-Length", 0))).decode()
        auth = self.headers.get("Authorization", "")
        user = ""
        if auth.startswith("Basic "):
            user = base64.b64decode(auth[6:]).decode("utf-8", "replace")
        if user != dev.login:
            log(dev, "POST / 401", "body=%s user=%s" % (body, user.split(":")[0]))
            self.send(401, "login required", [("WWW-Authenticate", 'Basic realm="%s"' % dev.name)])
            return
        log(dev, "POST /", "body=%s user=%s" % (body, user.split(":")[0]))
        form = urllib.parse.parse_qs(body)
        if form.get("__SL_P_RDE") == ["1"]:
            with dev.lock:
                dev.factory()
            log(dev, "factory defaults")
        elif form.get("__SL_P_RBT") == ["1"]:
            log(dev, "reboot")
        elif form.get("__SL_P_FWU") == ["1"]:
            dev.update_open.set()
            log(dev, "update port open")
        self.send(200, "<html><body>OK</body></html>")


def recv_exact(conn, n):
    buf = b""
    while len(buf) < n:
        chunk = conn.recv(n - len(buf))
        if not chunk:
            return None
        buf += chunk
    return buf


def update_session(dev, conn, peer, store):
    log(dev, "update connect", "from %s:%d" % peer)
    name, data, want = None, b"", 0
    with conn:
        while True:
            pkt = recv_exact(conn, 1024)
            if pkt is None:
                break
            cmd, packno = struct.unpack_from("<iI", pkt, 0)
            if cmd == CMD_GET_FILENAME:
                length = struct.unpack_from("<I", pkt, 8)[0]
                name, data, want = pkt[12:12 + length].decode("ascii", "replace"), b"", 0
            elif cmd == CMD_GET_FILEDATA:
                want = struct.unpack_from("<I", pkt, 12)[0]
                data = pkt[16:16 + min(want, 1008)]
            elif cmd == 0:
                data += pkt[8:8 + min(1016, want - len(data))]
            elif cmd == CMD_RUN_LDROM:
                log(dev, "update restart")
                conn.sendall(struct.pack("<iI", cmd, packno + 1).ljust(64, b"\0"))
                break
            if cmd in (CMD_GET_FILEDATA, 0) and name and len(data) >= want:
                path = os.path.join(store, os.path.basename(name))
                with open(path, "wb") as f:
                    f.write(data)
                log(dev, "update stored", "%s %d bytes" % (name, len(data)))
                name = None
            checksum = sum(data) & 0xFFFF
            conn.sendall(struct.pack("<iIH", cmd, packno + 1, checksum).ljust(64, b"\0"))


def update_server(dev, store):
    """Port 1325 listens only from a __SL_P_FWU=1 command until one connection is taken."""
    while True:
        dev.update_open.wait()
        with socket.socket() as srv:
            srv.setsockopt(socket.SOL_SOCKET, socket.SO_REUSEADDR, 1)
            srv.bind((dev.ip, 1325))
            srv.listen(1)
            conn, peer = srv.accept()
        dev.update_open.clear()
        threading.Thread(target=update_session, args=(dev, conn, peer, store), daemon=True).start()


class ThreadingUDP(socketserver.ThreadingMixIn, socketserver.UDPServer):
    allow_reuse_address = True


class ThreadingHTTP(socketserver.ThreadingMixIn, http.server.HTTPServer):
    daemon_threads = True


def main():
    global log_file
    ap = argparse.ArgumentParser()
    ap.add_argument("--log", required=True)
    ap.add_argument("--store", required=True)
    ap.add_argument("devices", nargs="+")
    args = ap.parse_args()
    log_file = open(args.log, "a")
    os.makedirs(args.store, exist_ok=True)
    devices = [Device(spec) for spec in args.devices]
    locator = ThreadingUDP(("0.0.0.0", 3017), LocatorHandler)
    locator.devices = devices
    for dev in devices:
        try:
            web = ThreadingHTTP((dev.ip, 80), WebHandler)
        except OSError:
            continue  # not an address of this host: reached by UDP only
        web.device = dev
        threading.Thread(target=web.serve_forever, daemon=True).start()
        threading.Thread(target=update_server, args=(dev, args.store), daemon=True).start()
    log(None, "listening", " ".join(d.ip for d in devices))
    locator.serve_forever()


if __name__ == "__main__":
    main()
