# Stand-in for the instrument's FTP server (a device, not rebuilt): pyftpdlib serving a folder as its disk.
"""Usage: /usr/bin/python3 instrument_ftpd.py DISK_FOLDER FTPUSER_PASSWORD [PORT]

Serves DISK_FOLDER on 127.0.0.1 (port 21 by default). The instrument's backslash paths,
such as "\\Hard Disk\\Upgrade" or "Hard Disk\\Device\\Device.exe", map onto the folder.
"anonymous" and "ftpuser" (with the given password) log in with write rights.
"""
import sys

from pyftpdlib.authorizers import DummyAuthorizer
from pyftpdlib.filesystems import AbstractedFS
from pyftpdlib.handlers import FTPHandler
from pyftpdlib.servers import FTPServer


class InstrumentFS(AbstractedFS):
    def ftpnorm(self, ftppath):
        return AbstractedFS.ftpnorm(self, ftppath.replace("\\", "/"))


def main():
    disk, password = sys.argv[1], sys.argv[2]
    port = int(sys.argv[3]) if len(sys.argv) > 3 else 21
    authorizer = DummyAuthorizer()
    authorizer.add_user("ftpuser", password, disk, perm="elradfmwMT")
    authorizer.add_anonymous(disk, perm="elradfmwMT")
    handler = FTPHandler
    handler.authorizer = authorizer
    handler.abstracted_fs = InstrumentFS
    handler.auth_failed_timeout = 0.1
    FTPServer(("127.0.0.1", port), handler).serve_forever()


if __name__ == "__main__":
    main()
