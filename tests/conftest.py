"""Starts the stand-in SQL Server, mono-fastcgi-server4 and nginx on free local ports with a fresh database."""
import itertools
import os
import signal
import socket
import sqlite3
import subprocess
import tempfile
import time

import pytest
import requests

from webclient import Client

ROOT = os.path.dirname(os.path.dirname(os.path.abspath(__file__)))


def free_port():
    with socket.socket() as s:
        s.bind(("127.0.0.1", 0))
        return s.getsockname()[1]


@pytest.fixture(scope="session")
def run_dir():
    with tempfile.TemporaryDirectory() as d:
        os.chmod(d, 0o755)  # nginx's workers write request bodies below it
        yield d


@pytest.fixture(scope="session")
def site(run_dir):
    env = dict(os.environ, HTTP_PORT=str(free_port()), FCGI_PORT=str(free_port()), SQL_PORT=str(free_port()),
               RUN_DIR=run_dir, DB=os.path.join(run_dir, "crm.db"))
    proc = subprocess.Popen([os.path.join(ROOT, "run.sh"), "start"], env=env, start_new_session=True,
                            stdout=subprocess.DEVNULL)
    base = "http://127.0.0.1:%s/" % env["HTTP_PORT"]
    try:
        for _ in range(300):
            try:
                if requests.get(base + "Default.aspx", timeout=120).status_code == 200:
                    break
            except requests.ConnectionError:
                pass
            time.sleep(0.5)
        else:
            raise RuntimeError("site did not start: see " + run_dir)
        yield base
    finally:
        os.killpg(proc.pid, signal.SIGTERM)
        proc.wait()


@pytest.fixture
def client(site):
    return Client(site)


@pytest.fixture
def admin(site):
    c = Client(site)
    c.login_admin()
    return c


@pytest.fixture
def db(site, run_dir):
    """Runs SQL directly on the stand-in's SQLite file, to seed and check data."""
    def run(sql, params=()):
        con = sqlite3.connect(os.path.join(run_dir, "crm.db"), timeout=30)
        try:
            rows = con.execute(sql, params).fetchall()
            con.commit()
            return rows
        finally:
            con.close()
    return run


_numbers = itertools.count(1)


@pytest.fixture
def employee(site, db):
    """Makes an employee whose role holds the given permissions; returns (logged-in Client, EID)."""
    def make(purview="", state=1):
        n = next(_numbers)
        db("INSERT INTO J1_Role (RoleName, Purview) VALUES (?, ?)", ("role%d" % n, purview))
        role = db("SELECT max(CID) FROM J1_Role")[0][0]
        login = "emp%d_%d" % (n, os.getpid())
        db("INSERT INTO J1_Employee (Name, Ps, State) VALUES (?, ?, ?)", (login, role, state))
        eid = db("SELECT max(EID) FROM J1_Employee")[0][0]
        c = Client(site)
        c.login_employee(login, "123456")
        return c, eid
    return make
