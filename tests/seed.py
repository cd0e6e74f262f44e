"""Seeding helpers of the tests: unique names and rows written straight into the stand-in's database."""
import itertools
import os

_n = itertools.count(1)


def unique(prefix):
    return "%s%d_%d" % (prefix, next(_n), os.getpid())


def last_id(db, table, key="CID"):
    return db("SELECT max(%s) FROM %s" % (key, table))[0][0]


def customer(db, name, **cols):
    cols = dict(cols, CustName=name)
    db("INSERT INTO J1_Customer (%s) VALUES (%s)" % (",".join(cols), ",".join("?" * len(cols))), tuple(cols.values()))
    return last_id(db, "J1_Customer")
