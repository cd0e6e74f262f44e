"""Jobs 26-30: employees (list, new, edit, delete) and customers (list, new, edit, the client grid and its handler)."""
import html
import json
import re

from seed import customer, unique
from webclient import Client, row_box

def test_employee_new_list_search_edit_and_sign_in(admin, site, db):
    name, other = unique("员工"), unique("别人")
    db("INSERT INTO J1_Department (Type) VALUES ('研发部')")
    dmt = str(db("SELECT max(CID) FROM J1_Department")[0][0])
    page = admin.get("Admin/EmplyeeNew.aspx", New="new")
    assert page.status == 200 and "ddlRole" in page.text and "ddlEdu" in page.text
    page = admin.post_back(page, {"txtName": "", "ddlState": "2"}, button="btnSubmit")
    assert page.alerts == ["错误 信息保存 失败！"]
    for n in (name, other):
        page = admin.post_back(admin.get("Admin/EmplyeeNew.aspx", New="new"),
                               {"txtName": n, "ddlState": "2", "ddlDeprtement": dmt, "txtMPhones": "13800000001"},
                               button="btnSubmit")
        assert page.alerts == ["已保存人员信息！"]

    page = admin.post_back(admin.get("Admin/EmplyeeList.aspx"), {"txtQuery": name}, button="btnQuery")
    assert ">%s<" % name in page.text and ">%s<" % other not in page.text
    assert ">开发人员<" in page.text and ">研发部<" in page.text

    link = html.unescape(re.search(r'href="(EmplyeeNew\.aspx\?eid=\d+&(?:amp;)?where=[^"]*)"', page.text).group(1))
    page = admin.get("Admin/" + link)
    assert page.fields["txtName"] == name and page.fields["ddlState"] == "2" and page.fields["ddlDeprtement"] == dmt
    page = admin.post_back(page, {"ddlState": "1", "txtMPhones": "13900000002"}, button="btnSubmit")
    assert "/EmplyeeList.aspx?where=" in page.url          # back to the list, the search kept
    assert ">%s<" % name in page.text and ">%s<" % other not in page.text
    assert ">销售人员<" in page.text and ">13900000002<" in page.text

    c = Client(site)
    page = c.login_employee(name, "123456")          # the documented initial password
    assert "DH/index.aspx" in page.url and c.session.cookies.get("@UserName") not in (None, "", "-1")


def test_employee_delete_refused_while_on_a_project(admin, db, employee):
    name = unique("项目员工")
    db("INSERT INTO J1_Employee (Name, State) VALUES (?, 1)", (name,))
    eid = db("SELECT EID FROM J1_Employee WHERE Name=?", (name,))[0][0]
    db("INSERT INTO J1_Project (PName) VALUES ('p')")
    db("INSERT INTO J1_ProjectSales (PID, EID) SELECT max(CID), ? FROM J1_Project", (eid,))
    page = admin.post_back(admin.get("Admin/EmplyeeList.aspx"), {"txtQuery": name}, button="btnQuery")
    page = admin.post_back(page, {row_box(page, name): "on"}, button="btnPTestAll")
    assert page.alerts == ["删除人员存在与之关联的项目信息！ 无法删除！"]
    assert db("SELECT count(*) FROM J1_Employee WHERE EID=?", (eid,))[0][0] == 1

    db("DELETE FROM J1_ProjectSales WHERE EID=?", (eid,))
    page = admin.post_back(admin.get("Admin/EmplyeeList.aspx"), {"txtQuery": name}, button="btnQuery")
    page = admin.post_back(page, {row_box(page, name): "on"}, button="btnPTestAll")
    assert ">%s<" % name not in page.text
    assert db("SELECT count(*) FROM J1_Employee WHERE EID=?", (eid,))[0][0] == 0

    c, _ = employee("37,")                            # may look, may not add
    page = c.get("Admin/EmplyeeList.aspx")
    assert page.url.endswith("/EmplyeeList.aspx") and re.search(r'name="btnPTestAll"[^>]*disabled', page.text)
    assert c.get("Admin/EmplyeeNew.aspx", New="new").url.endswith("/NotPs.aspx")


def test_customer_new_duplicate_refused_and_update_previous(admin, db):
    name, qq = unique("新客户"), unique("7").replace("_", "")
    page = admin.get("Admin/CustomerNew.aspx", New="new")
    assert page.status == 200 and "btnUpdate" in page.text
    page = admin.post_back(page, {"txtCustName": name, "txtCustQQ": qq, "txtCustPhone": "111"}, button="btnSubmit")
    assert page.alerts == ["已保存客户信息！"]
    page = admin.post_back(page, {"txtCustPhone": "222", "txtLinkMan": "老王"}, button="btnUpdate")
    assert page.alerts == ["已修改上一条记录！"]
    assert db("SELECT CustPhone, LinkMan, CustQQ FROM J1_Customer WHERE CustName=?", (name,)) == [("222", "老王", qq)]

    fresh = admin.get("Admin/CustomerNew.aspx", New="new")
    assert admin.post_back(fresh, {"txtCustName": name}, button="btnSubmit").alerts == ["已存在相同的客户名！"]
    page = admin.post_back(fresh, {"txtCustName": unique("另一个"), "txtCustQQ": qq}, button="btnSubmit")
    assert page.alerts == ["已存在相同的QQ号！"]
    assert admin.post_back(fresh, {}, button="btnUpdate").alerts == ["没有对应的上一条记录！"]
    assert db("SELECT count(*) FROM J1_Customer WHERE CustQQ=?", (qq,))[0][0] == 1


def test_customer_list_query_filter_edit_and_back(admin, db, employee):
    db("INSERT INTO J1_CustomerClass (Type) VALUES ('大客户')")
    cls = db("SELECT max(CID) FROM J1_CustomerClass")[0][0]
    tag = unique("查询")
    a = customer(db, tag + "甲", CustQQ="55%d" % cls, CustWW="ww" + tag, CustClass=cls)
    customer(db, tag + "乙", CustQQ="66%d" % cls)

    page = admin.get("Admin/CustomerList.aspx", **{"class": str(cls)})
    assert ">%s甲<" % tag in page.text and ">%s乙<" % tag not in page.text and ">大客户<" in page.text
    for kind, term in (("1", "55%d" % cls), ("2", "ww" + tag), ("3", tag + "甲")):
        page = admin.post_back(admin.get("Admin/CustomerList.aspx"), {"ddlQueryClass": kind, "txtQuery": term},
                               button="btnQuery")
        assert ">%s甲<" % tag in page.text and ">%s乙<" % tag not in page.text
    assert "locationUrl('CustomerNew.aspx','%d')" % a in page.text
    assert "locationUrl('ProjectNew.aspx','%d')" % a in page.text and "locationUrl('IntentionsProject.aspx'," in page.text

    # locationUrl(page, cid): the filter and the page index go along to CustomerNew and come back
    where = re.search(r"var where = '([^']*)'", page.text).group(1)
    assert "CustName" in where
    page = admin.get("Admin/CustomerNew.aspx", cid=str(a), where=where, pageindex="1")
    assert page.fields["txtCustName"] == tag + "甲" and page.fields["ddlCustClass"] == str(cls)
    assert "btnUpdate" not in page.text
    page = admin.post_back(page, {"txtCustPhone": "0571-123"}, button="btnSubmit")
    assert "/CustomerList.aspx?where=" in page.url
    assert ">%s甲<" % tag in page.text and ">%s乙<" % tag not in page.text and ">0571-123<" in page.text
    page = admin.post_back(page, {}, button="btnShowAll")
    assert ">%s乙<" % tag in page.text

    c, eid = employee("71,")                          # own customers only
    mine = unique("我的")
    customer(db, mine, Sales=eid)
    page = c.get("Admin/CustomerList.aspx")
    assert page.url.endswith("/CustomerList.aspx") and ">%s<" % mine in page.text
    assert ">%s甲<" % tag not in page.text and "共 1 条" in page.text


def test_customer_delete_refused_while_in_a_project(admin, db):
    name = unique("项目客户")
    cid = customer(db, name)
    db("INSERT INTO J1_Project (PName, CustID) VALUES ('p', ?)", (cid,))
    list_page = lambda: admin.post_back(admin.get("Admin/CustomerList.aspx"), {"txtQuery": name}, button="btnQuery")
    page = list_page()
    page = admin.post_back(page, {row_box(page, name): "on"}, button="btnPTestAll")
    assert page.alerts == ["要删除的客户中存在与项目信息相关者！ 无法删除！"]
    db("DELETE FROM J1_Project WHERE CustID=?", (cid,))
    page = list_page()
    page = admin.post_back(page, {row_box(page, name): "on"}, button="btnPTestAll")
    assert not page.alerts and ">%s<" % name not in page.text
    assert db("SELECT count(*) FROM J1_Customer WHERE CID=?", (cid,))[0][0] == 0


def test_new_customer_list_grid_through_its_handler(admin, client, db, employee):
    page = admin.get("Admin/NewCustomerList.aspx")
    cfg = json.loads(re.search(r"custGrid\((\{.*?\})\);", page.text).group(1))
    assert cfg["url"] == "operashx/CustomerOper.ashx" and cfg["pagesize"] == 40
    url = "Admin/" + cfg["url"]
    terms = {t["text"]: t["value"] for t in json.loads(cfg["term"])}

    def call(c, **data):
        r = c.session.post(c.url(url), data=data, timeout=120)
        assert r.status_code == 200
        return r.json()

    tag = unique("表格")
    r = call(admin, oper=cfg["insert"], CustName=tag + "一", CustQQ="88" + tag[-6:], City="杭州", IDate="2024-05-06")
    assert r["ok"] and r["msg"] == "已保存客户信息！"
    first = r["cid"]
    assert call(admin, oper=cfg["insert"], CustName=tag + "二")["ok"]
    r = call(admin, oper=cfg["insert"], CustName=tag + "一")
    assert not r["ok"] and r["msg"] == "已存在相同的客户名！"

    r = call(admin, oper=cfg["pager"], pageindex=1, pagesize=cfg["pagesize"])
    total = db("SELECT count(*) FROM J1_Customer")[0][0]
    assert r["ok"] and r["count"] == total and len(r["rows"]) == min(total, 40)

    r = call(admin, oper=cfg["select"], column="CustName", term=terms["包含"], value=tag, pageindex=1, pagesize=40)
    assert r["count"] == 2 and {row["CustName"] for row in r["rows"]} == {tag + "一", tag + "二"}
    row = next(row for row in r["rows"] if row["CID"] == first)
    assert row["City"] == "杭州" and row["IDate"] == "2024-05-06"
    r = call(admin, oper=cfg["select"], column="CustName", term=terms["等于"], value=tag + "一")
    assert [row["CID"] for row in r["rows"]] == [first]
    r = call(admin, oper=cfg["select"], column="CustName; drop table J1_Customer", term=terms["等于"], value="x")
    assert not r["ok"]

    r = call(admin, oper=cfg["update"], CID=first, CustName=tag + "一改", City="宁波")
    assert r["ok"]
    assert db("SELECT CustName, City, CustQQ FROM J1_Customer WHERE CID=?", (first,)) == [(tag + "一改", "宁波", "88" + tag[-6:])]

    db("INSERT INTO J1_Project (PName, CustID) VALUES ('p', ?)", (first,))
    r = call(admin, oper=cfg["remove"], ids=str(first))
    assert not r["ok"] and "无法删除" in r["msg"]
    db("DELETE FROM J1_Project WHERE CustID=?", (first,))
    assert call(admin, oper=cfg["remove"], ids=str(first))["ok"]
    assert db("SELECT count(*) FROM J1_Customer WHERE CID=?", (first,))[0][0] == 0

    assert not call(client, oper=cfg["pager"], pageindex=1)["ok"]          # not signed in
    c, _ = employee("41,")                                                   # may look, not delete
    assert call(c, oper=cfg["pager"], pageindex=1)["ok"]
    assert call(c, oper=cfg["remove"], ids="1")["msg"] == "没有权限！"
