"""A small browser for the end-to-end tests: GET a page, post its form back with its hidden fields."""
import re
from html.parser import HTMLParser
from urllib.parse import urljoin

import requests


class FormReader(HTMLParser):
    """Collects the fields that a browser would post for the page's first form."""

    def __init__(self):
        super().__init__(convert_charrefs=True)
        self.fields, self.action, self.forms = {}, None, 0
        self._select = self._textarea = None
        self._first_option = None

    def handle_starttag(self, tag, attrs):
        a = dict(attrs)
        if tag == "form":
            self.forms += 1
            if self.forms == 1:
                self.action = a.get("action", "")
        if self.forms != 1:
            return
        name = a.get("name")
        if tag == "input" and name:
            kind = a.get("type", "text").lower()
            if kind in ("checkbox", "radio"):
                if "checked" in a:
                    self.fields[name] = a.get("value", "on")
            elif kind not in ("submit", "button", "image", "file", "reset"):
                self.fields[name] = a.get("value", "")
        elif tag == "select" and name:
            self._select, self._first_option = name, None
        elif tag == "option" and self._select:
            value = a.get("value", "")
            if self._first_option is None:
                self._first_option = value
                self.fields.setdefault(self._select, value)
            if "selected" in a:
                self.fields[self._select] = value
        elif tag == "textarea" and name:
            self._textarea = name
            self.fields[name] = ""

    def handle_endtag(self, tag):
        if tag == "select":
            self._select = None
        elif tag == "textarea":
            self._textarea = None
        elif tag == "form" and self.forms == 1:
            self.forms = 99

    def handle_data(self, data):
        if self._textarea:
            self.fields[self._textarea] += data


class Page:
    def __init__(self, response):
        self.response = response
        response.encoding = "utf-8"
        self.status = response.status_code
        self.url = response.url
        self.text = response.text
        reader = FormReader()
        reader.feed(self.text)
        self.fields = reader.fields
        self.action = urljoin(self.url, reader.action or self.url)
        self.alerts = re.findall(r"alert\(['\"](.*?)['\"]\)", self.text)

    def __repr__(self):
        return "<Page %s %s>" % (self.status, self.url)


class Client:
    def __init__(self, base):
        self.base = base.rstrip("/") + "/"
        self.session = requests.Session()

    def url(self, path):
        return path if path.startswith("http") else self.base + path.lstrip("/")

    def get(self, path, **params):
        return Page(self.session.get(self.url(path), params=params or None, timeout=120))

    def post_back(self, page, fields=None, button=None, event_target="", event_argument="", files=None):
        data = dict(page.fields)
        data.update(fields or {})
        data["__EVENTTARGET"], data["__EVENTARGUMENT"] = event_target, event_argument
        if button:
            data[button] = "submit"
        return Page(self.session.post(page.action, data=data, files=files, timeout=120))

    def login(self, user, password, admin=False):
        page = self.get("Default.aspx")
        radio = "rbSuperAdmin" if admin else "rbUser"
        return self.post_back(page, {"txtUsername": user, "txtpassword": password, "UserType": radio},
                              button="btn_sumbit")

    def login_admin(self):
        return self.login("admin", "admin", admin=True)

    def login_employee(self, user, password):
        return self.login(user, password)


def row_box(page, text, grid="TableView"):
    """The name of the CBSelect checkbox in the grid row that shows text."""
    for row in page.text.split("<tr")[1:]:
        if ">%s<" % text in row:
            return re.search(r'name="(%s\$\w+\$CBSelect)"' % grid, row).group(1)
    raise AssertionError("no row shows " + text)

