import html
import os
import re

import pytest
import requests

SITE = os.environ.get("SITE", "http://127.0.0.1:8080")


class Site(requests.Session):
    """Requests to the running shop; each response gets .page, its text with HTML entities decoded."""

    def request(self, method, url, **kw):
        kw.setdefault("timeout", 300)  # Razor views compile on their first request
        r = super().request(method, SITE + url, **kw)
        r.encoding = "utf-8"  # the page says so in its meta tag, not in its headers
        r.page = html.unescape(r.text)
        return r


@pytest.fixture
def site():
    return Site()


def ids(text, key="idSp"):
    """The ids in the links of the form key=<id>, in page order."""
    return [int(i) for i in re.findall(key + r"=(\d+)", text)]
