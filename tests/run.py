#!/usr/bin/env python3
# Drives example/Default.aspx as a browser would.
import os, re, signal, subprocess, time, urllib.parse, urllib.request

URL = "http://127.0.0.1:8080/Default.aspx"
server = subprocess.Popen([os.path.dirname(os.path.abspath(__file__)) + "/../example/serve"], start_new_session=True, stdout=subprocess.DEVNULL)
passed = failed = 0

def check(name, ok):
  global passed, failed
  passed, failed = passed + ok, failed + (not ok)
  print(("ok   " if ok else "FAIL ") + name)

def post(page, **fields):
  form = dict(re.findall(r'name="(__\w+)" id="\w+" value="([^"]*)"', page), **fields)
  return urllib.request.urlopen(URL, urllib.parse.urlencode(form).encode()).read().decode()

def ticked(page):
  return re.findall(r'checked="checked" /></td><td>(\w+)', page)

try:
  for _ in range(180):
    try:
      page = urllib.request.urlopen(URL).read().decode()
      break
    except OSError as e:
      if getattr(e, "code", 502) != 502:
        raise
      time.sleep(1)
  grid, plain = page.split('id="Plain"')
  boxes = re.findall(r'SkyBlue;"><input id="\w+" type="checkbox" name="([^"]+)"', grid)
  check("each row leads with a sky-blue checkbox", len(boxes) == 3)
  two = {boxes[0]: "on", boxes[2]: "on"}
  check("footer shows Deselect all", ">Deselect all</a>" in grid)
  page = post(page, ShowButton="", **two)
  check("button names the ticked rows, still ticked", "Selected: Apple Plum;" in page and ticked(page) == ["Apple", "Plum"])
  check("no select column, SelectedItems null", "checkbox" not in plain and "plain: null" in page)
  link = re.search(r"__doPostBack\(&#39;([^&]+)", page).group(1)
  page = post(page, __EVENTTARGET=link, **two)
  check("Deselect all unticks every row", ticked(page) == [] and "checkbox" in page)
  check("none ticked, none named", '"Result">Selected:;' in post(page, ShowButton=""))
except Exception as e:
  check(repr(e), False)
finally:
  os.killpg(server.pid, signal.SIGTERM)
print(f"{passed} passed, {failed} failed")
raise SystemExit(failed > 0)
