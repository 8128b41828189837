#!/usr/bin/env python3
# Stand-in for the support desk's remote-assistance program (it runs on another machine):
# asks the agent CyreLin.Service on 127.0.0.1 to assist, waits for the answer, receives one
# screen image, saves it and closes.
# Usage: desk.py [image file, default desk_screen.png] [port, default 5566] [screen port, default 7566]
import socket
import struct
import sys

out = sys.argv[1] if len(sys.argv) > 1 else "desk_screen.png"
port = int(sys.argv[2]) if len(sys.argv) > 2 else 5566
screen_port = int(sys.argv[3]) if len(sys.argv) > 3 else 7566


def read_exact(sock, n):
    data = b""
    while len(data) < n:
        chunk = sock.recv(n - len(data))
        if not chunk:
            raise EOFError("connection closed")
        data += chunk
    return data


with socket.create_connection(("127.0.0.1", port)) as conn:
    conn.sendall(b"CONNECT\n")
    print("asked, waiting for the answer", flush=True)
    answer = conn.makefile("r", encoding="utf-8").readline().strip()
    if answer != "AGREE":
        print("refused or ended")
        sys.exit(1)
    print("agreed")
    with socket.create_connection(("127.0.0.1", screen_port)) as screen:
        length = struct.unpack(">i", read_exact(screen, 4))[0]
        image = read_exact(screen, length)
    with open(out, "wb") as f:
        f.write(image)
    print("screen image saved to %s (%d bytes)" % (out, length))
