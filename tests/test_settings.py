"""Jobs 7, 8, 10-25: the settings lists, sort order, the operation log, roles and the two password pages."""
import re

import pytest

from webclient import Client, row_box

SETTINGS = ["Department", "EmplyeeJob", "Edu", "CustomerSourse", "CustomerClass", "CustomerStage",
            "CustomerGrade", "SalesLeads", "CustomerEvent", "CustomerIndustry", "ProductClass"]


def cid_of(db, table, name):
    return db("SELECT CID FROM %s WHERE Type=?" % table, (name,))[0][0]


@pytest.mark.parametrize("name", SETTINGS)
def test_each_settings_page_lists_what_is_added(admin, name):
    url = "Admin/Set/%s.aspx" % name
    page = admin.get(url)
    assert page.status == 200 and "PagerButtom" in page.text and "EditPanel" in page.text
    fields = {"txtType": "新项" + name}
    if name == "SalesLeads":
        fields["txtScale"] = "50万"
    page = admin.post_back(page, fields, button="btnSubmit")
    assert "window.location.href" in page.text and not page.alerts
    page = admin.get(url)
    assert ">新项%s<" % name in page.text and "showPanel($('#EditPanel'));setCutID(" in page.text
    if name == "SalesLeads":
        assert ">50万<" in page.text


def test_department_add_edit_and_delete_refused_while_in_use(admin, db):
    url = "Admin/Set/Department.aspx"
    page = admin.post_back(admin.get(url), {"txtType": ""}, button="btnSubmit")
    assert page.alerts == ["错误 信息录入失败！"]
    admin.post_back(admin.get(url), {"txtType": "测试部"}, button="btnSubmit")
    cid = cid_of(db, "J1_Department", "测试部")

    page = admin.post_back(admin.get(url), {"hfCurrentID": str(cid), "txtEditType": "测试二部"}, button="btnEditSubmit")
    assert not page.alerts
    page = admin.get(url)
    assert ">测试二部<" in page.text and ">测试部<" not in page.text

    db("INSERT INTO J1_Employee (Name, Dmt) VALUES ('dmt_user', ?)", (cid,))
    page = admin.post_back(page, {row_box(page, "测试二部", "tableView"): "on"}, button="btnDSelect")
    assert page.alerts == ["该选项下存在与之关联的员工信息！ 无法删除！"]
    assert ">测试二部<" in admin.get(url).text

    db("UPDATE J1_Employee SET Dmt=0 WHERE Name='dmt_user'")
    page = admin.get(url)
    admin.post_back(page, {row_box(page, "测试二部", "tableView"): "on"}, button="btnDSelect")
    assert ">测试二部<" not in admin.get(url).text


def test_settings_buttons_follow_the_role(employee):
    c, _ = employee("1,")
    page = c.get("Admin/Set/Department.aspx")
    assert page.url.endswith("/Department.aspx")
    assert re.search(r'<input[^>]*name="btnSubmit"[^>]*disabled', page.text)
    assert re.search(r'<input[^>]*name="btnDSelect"[^>]*disabled', page.text)
    assert "setCutID(" not in page.text

    c, _ = employee("2,3,4,5,")
    assert c.get("Admin/Set/Department.aspx").url.endswith("/NotPs.aspx")
    assert not c.get("Admin/Set/EmplyeeJob.aspx").url.endswith("/NotPs.aspx")

    c, _ = employee("56,57,")
    page = c.get("Admin/Set/CustomerCity.aspx")
    assert (page.fields["Insert"], page.fields["Update"], page.fields["Delete"]) == ("1", "0", "0")
    assert c.get("Admin/Set/CustomerCity.aspx").status == 200
    c, _ = employee("57,58,59,")
    assert c.get("Admin/Set/CustomerCity.aspx").url.endswith("/NotPs.aspx")


@pytest.mark.parametrize("name,look", [("Department", "1"), ("EmplyeeJob", "5"), ("Edu", "9"),
                                       ("CustomerSourse", "13"), ("CustomerClass", "17"), ("CustomerStage", "21"),
                                       ("CustomerGrade", "25"), ("SalesLeads", "29"), ("CustomerEvent", "33"),
                                       ("CustomerIndustry", "60"), ("ProductClass", "64")])
def test_a_view_only_role_cannot_add_edit_or_delete_by_posting(db, employee, name, look):
    table = "J1_" + name.replace("EmplyeeJob", "EmployeeJob")
    db("INSERT INTO %s (Type) VALUES (?)" % table, ("只读" + name,))
    cid = cid_of(db, table, "只读" + name)
    c, _ = employee(look + ",")
    url = "Admin/Set/%s.aspx" % name
    page = c.post_back(c.get(url), {"hfCurrentID": str(cid), "txtEditType": "改过", "txtEditSales": "1"},
                       button="btnEditSubmit")
    assert page.url.endswith("/NotPs.aspx")
    page = c.post_back(c.get(url), {"txtType": "偷加" + name, "txtScale": "1"}, button="btnSubmit")
    assert page.url.endswith("/NotPs.aspx")
    page = c.get(url)
    page = c.post_back(page, {row_box(page, "只读" + name, "tableView"): "on"}, button="btnDSelect")
    assert page.url.endswith("/NotPs.aspx")
    assert db("SELECT Type FROM %s WHERE CID=? OR Type=?" % table, (cid, "偷加" + name)) == [("只读" + name,)]


@pytest.mark.parametrize("kind,name,table,look", [("sourse", "CustomerSourse", "J1_CustomerSourse", "13"),
                                                   ("class", "CustomerClass", "J1_CustomerClass", "17"),
                                                   ("industry", "CustomerIndustry", "J1_CustomerIndustry", "60"),
                                                   ("grade", "CustomerGrade", "J1_CustomerGrade", "25")])
def test_sort_order_is_stored_and_followed(admin, db, employee, kind, name, table, look):
    url = "Admin/Set/%s.aspx" % name
    for t in ("排序甲", "排序乙"):
        admin.post_back(admin.get(url), {"txtType": t}, button="btnSubmit")
    a, b = cid_of(db, table, "排序甲"), cid_of(db, table, "排序乙")
    page = admin.get(url)
    assert "sendSort('%s',this,'%s')" % (a, kind) in page.text
    assert 'onmouseover="setSort(this)"' in page.text

    handler = "Admin/Set/SortHandler.ashx"
    for cid, sort in ((a, "900000002"), (b, "900000001")):
        r = admin.session.post(admin.url(handler), data={"cid": cid, "sort": sort, "type": kind})
        assert r.text == "ok"
    assert admin.session.post(admin.url(handler), data={"cid": a, "sort": "x", "type": kind}).text == "排序请输入数字！"
    assert db("SELECT sort FROM %s WHERE CID=?" % table, (a,))[0][0] == 900000002
    text = admin.get(url).text
    # the list follows the sort: the bigger numbers come last, 乙 (…01) before 甲 (…02)
    assert ">900000001<" in text and text.index("排序乙") < text.index("排序甲")

    c, _ = employee(look + ",")
    page = c.get(url)
    assert "setSort(" not in page.text and ">900000002<" in page.text
    r = c.session.post(c.url(handler), data={"cid": a, "sort": "1", "type": kind})
    assert r.status_code == 403
    assert db("SELECT sort FROM %s WHERE CID=?" % table, (a,))[0][0] == 900000002


def test_operation_log_filter_and_delete(admin, db, employee):
    page = admin.post_back(admin.get("Admin/Adminlog.aspx"), button="btnDeleteAll")
    assert any(a.startswith("已删除") for a in page.alerts)
    assert db("SELECT OperLog FROM J1_Adminlog") == [("日志管理 - 删除所有管理日志",)]

    admin.post_back(admin.get("Admin/Set/Edu.aspx"), {"txtType": "日志学历"}, button="btnSubmit")
    page = admin.get("Admin/Adminlog.aspx")
    assert "学历设置 -录入学历设置" in page.text
    db("INSERT INTO J1_Adminlog (UserName, IDate, IPNumber, OperLog) VALUES "
       "('old', datetime('now','localtime','-40 days'), '10.9.9.9', '旧的日志')")
    page = admin.get("Admin/Adminlog.aspx")
    assert '<option value="10.9.9.9">' in page.text
    page = admin.post_back(page, {"ddlIPNumber": "10.9.9.9"}, button="btnLook")
    assert "旧的日志" in page.text and "学历设置 -录入学历设置" not in page.text and "共 1 条记录" in page.text
    page = admin.post_back(page, {"ddlIPNumber": "0"}, button="btnLook")
    assert "学历设置 -录入学历设置" in page.text and "共 1 条记录" not in page.text

    page = admin.post_back(admin.get("Admin/Adminlog.aspx"), {"ddlIDate": "1"}, button="btnDelete")
    assert page.alerts == ["已删除1行记录"]
    assert db("SELECT count(*) FROM J1_Adminlog WHERE OperLog='旧的日志'")[0][0] == 0
    assert db("SELECT count(*) FROM J1_Adminlog WHERE OperLog='学历设置 -录入学历设置'")[0][0] == 1

    c, _ = employee("1,")
    for who in (c, Client(admin.base)):
        assert "top.location.href" in who.get("Admin/Adminlog.aspx").text


def test_roles_new_edit_and_delete_refused_while_held(admin, db):
    page = admin.get("Admin/Manager/AdminPurview.aspx")
    assert 'value="73"' in page.text or "意向客户回访编辑" in page.text
    page = admin.post_back(page, {"txtRoleName": "测试角色", "txtBeizhu": "备注",
                                  "CBDepart$0": "1", "CBDepart$1": "2", "CBIntentionProjectList$4": "73"},
                           button="btnSubmit")
    assert page.alerts == ["已保存了角色信息！"]
    cid, purview = db("SELECT CID, Purview FROM J1_Role WHERE RoleName='测试角色'")[0]
    assert purview == "1,2,73,"

    page = admin.get("Admin/Manager/RoleList.aspx")
    assert ">测试角色<" in page.text and "AdminPurview.aspx?cid=%s&amp;pageindex=1" % cid in page.text
    page = admin.get("Admin/Manager/AdminPurview.aspx", cid=cid, pageindex=1)
    assert page.fields.get("txtRoleName") == "测试角色" and "CBDepart$1" in page.fields
    del page.fields["CBDepart$1"]
    page = admin.post_back(page, {"txtRoleName": "测试角色二"}, button="btnSubmit")
    assert "/RoleList.aspx" in page.url and ">测试角色二<" in page.text
    assert db("SELECT Purview FROM J1_Role WHERE CID=?", (cid,))[0][0] == "1,73,"

    db("INSERT INTO J1_Employee (Name, Ps) VALUES ('role_user', ?)", (cid,))
    page = admin.get("Admin/Manager/RoleList.aspx")
    page = admin.post_back(page, {row_box(page, "测试角色二"): "on"}, button="btnPTestAll")
    assert page.alerts == ["已有人员设置了该角色！无法删除！"]
    db("UPDATE J1_Employee SET Ps=0 WHERE Name='role_user'")
    page = admin.get("Admin/Manager/RoleList.aspx")
    admin.post_back(page, {row_box(page, "测试角色二"): "on"}, button="btnPTestAll")
    assert ">测试角色二<" not in admin.get("Admin/Manager/RoleList.aspx").text


def change_password(c, url, user, old, new, again):
    page = c.get(url)
    return c.post_back(page, {"txtUsername": user, "txtPassword": old, "txtNewPassword": new,
                              "txtNewPasswordTow": again}, button="btnUpdate")


def test_admin_changes_password(admin, site):
    url = "Admin/AdminPs.aspx"
    assert change_password(admin, url, "admin", "admin", "admin2", "admin3").alerts == ["两次密码输入不一致"]
    assert change_password(admin, url, "admin", "wrong", "admin2", "admin2").alerts == ["用户名或密码错误"]
    try:
        assert change_password(admin, url, "admin", "admin", "admin2", "admin2").alerts == ["已修改口令"]
        assert Client(site).login("admin", "admin", admin=True).alerts == ["管理员用户名或密码错误！"]
        assert Client(site).login("admin", "admin2", admin=True).url.endswith("/DH/index.aspx")
    finally:
        change_password(admin, url, "admin", "admin2", "admin", "admin")
    assert Client(site).login("admin", "admin", admin=True).url.endswith("/DH/index.aspx")


def test_employee_changes_own_password(employee, db, site):
    c, eid = employee("")
    name = db("SELECT Name FROM J1_Employee WHERE EID=?", (eid,))[0][0]
    url = "Emp/AdminPs.aspx"
    assert change_password(c, url, name, "123456", "abc123", "abc124").alerts == ["两次密码输入不一致"]
    assert change_password(c, url, name, "123456", "abc123", "abc123").alerts == ["已修改口令"]
    assert Client(site).login(name, "123456").alerts == ["用户名或密码错误！"]
    assert Client(site).login(name, "abc123").url.endswith("/DH/index.aspx")
