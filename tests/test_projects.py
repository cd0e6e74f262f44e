"""Jobs 31-43: projects, payments, requirements, code packages, service reminders."""
import datetime
import html
import re

from seed import last_id, unique

TODAY = datetime.date.today().isoformat()
def seed_employee(db, name, state):
    db("INSERT INTO J1_Employee (Name, Ps, State) VALUES (?, 0, ?)", (name, state))
    return last_id(db, "J1_Employee", "EID")


def new_project(admin, db, name, fields=None, files=None):
    """Fills in ProjectNew.aspx with a new customer; returns (response page, project id)."""
    page = admin.get("Admin/ProjectNew.aspx")
    assert page.status == 200, page.text[:2000]
    data = {"hfIsInsetCust": "1", "txtCustName": name + "客户", "txtPName": name, "txtAmount": "10000",
            "txtRebateBudget": "100", "fckEidter": "<p>需求 " + name + "</p>"}
    data.update(fields or {})
    done = admin.post_back(page, data, button="btnSubmit", files=files)
    rows = db("SELECT CID FROM J1_Project WHERE PName=?", (name,))
    return done, rows[0][0] if rows else None


def first_demand(db, pid):
    return db("SELECT min(CID) FROM J1_FunctionDemand WHERE PID=?", (pid,))[0][0]


def find(admin, path, name):
    """The page of a paged list that shows name, or None."""
    page = admin.get(path)
    pages = re.search(r"第 \d+/(\d+) 页", page.text)
    for n in range(2, int(pages.group(1)) + 1 if pages else 0):
        if name in page.text:
            break
        page = admin.post_back(page, event_target="PagerButtom", event_argument=str(n))
    return page if name in page.text else None


def cell(text):
    return ">%s</td>" % text


def search(admin, name, verified=False):
    page = admin.get("Admin/ProjectList.aspx")
    if verified:
        page = admin.post_back(page, {"cbComplete": "on"}, event_target="cbComplete")
    return admin.post_back(page, {"txtQuery": name}, button="btnQuery")


def test_new_project_with_new_customer_deposit_people_requirement_attachment(admin, db):
    sales = seed_employee(db, unique("销售"), 1)
    dev = seed_employee(db, unique("开发"), 2)
    page = admin.get("Admin/ProjectNew.aspx")
    assert 'value="%d"' % sales in page.text and 'value="%d"' % dev in page.text   # the two list boxes
    name = unique("项目")
    done, pid = new_project(admin, db, name, {
        "txtCustPhone": "123", "txtCustQQ": "888", "txtPayment": "3000", "txtServiceDate": TODAY,
        "txtServiseBz": "年度维护", "hfSelectSales": ",%d" % sales, "hfSelectProgrammes": ",%d" % dev,
        "txtLinkMan": "张三"}, files={"file1": ("spec.txt", b"attached spec")})
    assert "已保存信息" in done.alerts and "ProjectList.aspx" in done.text
    cust = db("SELECT CustName, CustQQ FROM J1_Customer c JOIN J1_Project p ON p.CustID=c.CID WHERE p.CID=?", (pid,))
    assert cust == [(name + "客户", "888")]
    assert db("SELECT Payment, Beizhu FROM J1_Payment WHERE PID=?", (pid,)) == [(3000, "项目定金")]
    assert db("SELECT EID FROM J1_ProjectSales WHERE PID=?", (pid,)) == [(sales,)]
    assert db("SELECT EID FROM J1_Project_Programmer WHERE PID=?", (pid,)) == [(dev,)]
    assert db("SELECT Beizhu FROM J1_ProjectService WHERE PID=?", (pid,)) == [("年度维护",)]
    fid = first_demand(db, pid)
    assert "需求 " + name in db("SELECT Content FROM J1_FunctionDemand WHERE CID=?", (fid,))[0][0]
    # The requirement's page shows the text and links the attachment, which downloads.
    look = admin.get("Admin/FuntionLook.aspx?cid=%d&where=&pageindex=1&s=l" % fid)
    assert "需求 " + name in look.text
    href = re.search(r'href="([^"]*ProjectAccessory/[^"]*)"', look.text).group(1)
    assert admin.session.get(admin.url(href.lstrip("/"))).content == b"attached spec"
    # The service reminder's details.
    sid = db("SELECT CID FROM J1_ProjectService WHERE PID=?", (pid,))[0][0]
    ts = admin.get("Admin/ProjectSerivceTS.aspx?cid=%d" % sid)
    today = datetime.date.today()
    assert ts.fields["txtPName"] == name and "年度维护" in ts.fields["txtBeizhu"]
    assert ts.fields["txtServerIDate"].startswith("%d/%d/%d" % (today.year, today.month, today.day))


def test_an_empty_amount_is_refused(admin, db):
    # ProjectPayment records nothing for an empty amount.
    name = unique("空金额")
    _, pid = new_project(admin, db, name)
    page = admin.get("Admin/ProjectPayment.aspx")
    admin.post_back(page, {"hfPaymentID": str(pid), "txtPayment": "", "txtIDate": TODAY}, button="btnSubPayment")
    assert db("SELECT count(*) FROM J1_Payment WHERE PID=?", (pid,)) == [(0,)]


def test_list_search_totals_verified_and_delete(admin, db):
    a, b = unique("列表甲"), unique("列表乙")
    _, pa = new_project(admin, db, a, {"txtAmount": "5000", "txtPayment": "1000"})
    _, pb = new_project(admin, db, b, {"txtAmount": "7000"})
    found = search(admin, a)
    assert cell(a) in found.text and cell(b) not in found.text
    total = db("SELECT sum(Amount) FROM J1_Project WHERE VerifyComplete=0")[0][0]
    assert "{:,.2f}".format(total) in found.text                     # money totals in the footer
    # Links per row: edit, new requirement, requirements, payments.
    for call in ("locationUrl('ProjectEdit.aspx','%d')", "newFunction('%d')", "showFunPanel('%d')",
                 "editPayment('%d')"):
        assert call % pa in found.text
    # Verified projects are another list.
    db("UPDATE J1_Project SET VerifyComplete=1 WHERE CID=?", (pb,))
    assert b in search(admin, b, verified=True).text
    assert cell(b) not in search(admin, b).text
    # Delete the ticked row.
    found = search(admin, a)
    gone = admin.post_back(found, {"TableView$ctl02$CBSelect": "on"}, button="btnPTestAll")
    assert cell(a) not in gone.text and db("SELECT count(*) FROM J1_Project WHERE CID=?", (pa,)) == [(0,)]


def test_edit_project_and_reassign_people(admin, db):
    s1, s2 = seed_employee(db, unique("销售"), 1), seed_employee(db, unique("销售"), 1)
    dev = seed_employee(db, unique("开发"), 2)
    name = unique("编辑")
    _, pid = new_project(admin, db, name, {"hfSelectSales": ",%d" % s1, "hfSelectProgrammes": ",%d" % dev})
    page = admin.get("Admin/ProjectEdit.aspx?cid=%d&where=%s&pageindex=1" % (pid, name))
    assert page.fields["txtPName"] == name and page.fields["txtAmount"].startswith("10000")
    assert re.search(r'<select[^>]*listSelectSalas.*?value="%d"' % s1, page.text, re.S)
    done = admin.post_back(page, {"txtPName": name + "改", "txtAmount": "12000", "hfSelectSales": ",%d" % s2,
                                  "hfSelectProgrammes": "", "txtbeginDate": "", "txtendDate": ""}, button="btnSubmit")
    assert "ProjectList.aspx" in done.url
    assert db("SELECT PName, Amount FROM J1_Project WHERE CID=?", (pid,)) == [(name + "改", 12000)]
    assert db("SELECT EID FROM J1_ProjectSales WHERE PID=?", (pid,)) == [(s2,)]
    assert db("SELECT count(*) FROM J1_Project_Programmer WHERE PID=?", (pid,)) == [(0,)]
    assert name + "改" in search(admin, name + "改").text
    page = admin.get("Admin/ProjectEdit.aspx?cid=%d&where=&pageindex=1" % pid)
    assert page.status == 200 and page.fields["txtbeginDate"] == ""


def test_payment_record_edit_delete(admin, db):
    name = unique("付款")
    _, pid = new_project(admin, db, name, {"txtAmount": "9000"})
    page = admin.get("Admin/ProjectPayment.aspx")
    assert page.status == 200 and "setPayment(" in page.text
    admin.post_back(page, {"hfPaymentID": str(pid), "txtPayment": "2000", "txtIDate": "2024-05-01",
                           "txtBeizhu": "首付"}, button="btnSubPayment")
    rows = db("SELECT CID, Payment, IDate, Beizhu FROM J1_Payment WHERE PID=?", (pid,))
    assert [r[1:] for r in rows] == [(2000, "2024-05-01 00:00:00", "首付")]
    url = "Admin/ProjectEditPayment.aspx?cid=%d&where=&pageindex=1&s=payment" % pid
    edit = admin.get(url)
    assert "首付" in edit.text and "总计金额" in edit.text and "2000" in edit.text
    admin.post_back(edit, {"hfEditID": str(rows[0][0]), "txtAmount": "2500", "txtBeizhu": "改过"}, button="btnQuery")
    assert db("SELECT Payment, Beizhu FROM J1_Payment WHERE PID=?", (pid,)) == [(2500, "改过")]
    db("INSERT INTO J1_Payment (PID, Payment, IDate) VALUES (?, 1234567.89, '2024-05-02 00:00:00')", (pid,))
    edit = admin.get(url)
    assert "改过" in edit.text and "1237067.89" in edit.text
    admin.post_back(edit, {"TableView$ctl02$CBSelect": "on", "TableView$ctl03$CBSelect": "on"}, button="btnDeleteAll")
    assert db("SELECT count(*) FROM J1_Payment WHERE PID=?", (pid,)) == [(0,)]
    back = admin.post_back(admin.get(url), button="btnback")
    assert "ProjectPayment.aspx" in back.url


def test_requirement_pages_from_list_and_back(admin, db):
    name = unique("需求页")
    _, pid = new_project(admin, db, name)
    fid = first_demand(db, pid)
    db("INSERT INTO J1_FunctionProgress (FID, IDate, Progress) VALUES (?, '2024-06-01 00:00:00', 40)", (fid,))
    found = search(admin, name)
    links = {}
    for href in re.findall(r'href="([^"]*cid=%d&[^"]*)"' % fid, found.text):
        href = html.unescape(href)
        links[href.split("?")[0]] = href
    assert sorted(links) == ["FunctionCodeList.aspx", "FunctionEdit.aspx", "FunctionProgress.aspx", "FuntionLook.aspx"]
    for page_name, href in links.items():
        page = admin.get("Admin/" + href)
        assert page.status == 200, page.text[:2000]
        if page_name == "FunctionProgress.aspx":
            assert "40" in page.text and "2024-06-01" in page.text
        back = admin.post_back(page, button="btnBack" if page_name == "FunctionCodeList.aspx" else "btnback")
        assert "ProjectList.aspx" in back.url and name in back.text, page_name
    # Edit the requirement, then back to the list.
    edit = admin.get("Admin/" + links["FunctionEdit.aspx"])
    done = admin.post_back(edit, {"txtBeizhu": "改过的需求", "fckEidter": "<p>新正文</p>"}, button="btnSubmit")
    assert "ProjectList.aspx" in done.url
    assert db("SELECT Beizhu, Content FROM J1_FunctionDemand WHERE CID=?", (fid,)) == [("改过的需求", "<p>新正文</p>")]


def test_not_complete_verify_and_new_requirement_unverifies(admin, db):
    name = unique("审核")
    _, pid = new_project(admin, db, name)
    fid = first_demand(db, pid)
    nc = find(admin, "Admin/ProjectNotComplete.aspx", name)
    assert nc and "s=nc" in nc.text
    look = re.search(r'href="(FuntionLook.aspx\?cid=%d&[^"]*)"' % fid, nc.text).group(1)
    back = admin.post_back(admin.get("Admin/" + html.unescape(look)), button="btnback")
    assert "ProjectNotComplete.aspx" in back.url
    # The developer finishes the requirement: the project waits for verification.
    db("UPDATE J1_FunctionDemand SET Complete=1 WHERE CID=?", (fid,))
    assert not find(admin, "Admin/ProjectNotComplete.aspx", name)
    verify = find(admin, "Admin/ProjectVerify.aspx", name)
    button = None
    for row in re.findall(r"<tr.*?</tr>", verify.text, re.S):
        if name in row:
            button = re.search(r'name="(TableView\$\w+\$btnComplete)"', row).group(1)
    admin.post_back(verify, button=button)
    assert db("SELECT VerifyComplete FROM J1_Project WHERE CID=?", (pid,)) == [(1,)]
    assert not find(admin, "Admin/ProjectVerify.aspx", name)
    assert "已审核确认" in search(admin, name, verified=True).text
    # A new requirement from the list makes it unverified again.
    page = admin.get("Admin/FunctionNew.aspx?cid=%d&where=&pageindex=1" % pid)
    done = admin.post_back(page, {"txtBeizhu": "第二期", "txtIDate": TODAY, "fckEidter": "<p>二期</p>"},
                           button="btnSubmitBack", files={"FileUpload": ("two.txt", b"second")})
    assert "ProjectList.aspx" in done.url
    assert db("SELECT VerifyComplete FROM J1_Project WHERE CID=?", (pid,)) == [(0,)]
    new = db("SELECT CID FROM J1_FunctionDemand WHERE PID=? AND Beizhu='第二期'", (pid,))[0][0]
    assert db("SELECT FileName FROM J1_FunctionAccessory WHERE FID=?", (new,)) == [("two.txt",)]
    assert find(admin, "Admin/ProjectNotComplete.aspx", name)
    assert "第二期" in search(admin, name).text


def test_code_list_download_replace_delete(admin, db):
    name = unique("代码")
    _, pid = new_project(admin, db, name)
    fid = first_demand(db, pid)
    db("INSERT INTO J1_FunctionCode (FID, FileName, Beizhu, IDate) VALUES (?, 'old.zip', '第一版', ?)",
       (fid, TODAY + " 00:00:00"))
    code = last_id(db, "J1_FunctionCode")
    url = "Admin/FunctionCodeList.aspx?cid=%d&where=&pageindex=1&s=v" % fid
    page = admin.get(url)
    assert "第一版" in page.text and "setRep(%d)" % code in page.text
    wrong = admin.post_back(page, {"hfEditID": str(code)}, button="btnRep", files={"FileUpload": ("a.txt", b"x")})
    assert any("文件格式不符" in a for a in wrong.alerts)
    admin.post_back(page, {"hfEditID": str(code)}, button="btnRep", files={"FileUpload": ("b.zip", b"PK new")})
    new_name = db("SELECT FileName FROM J1_FunctionCode WHERE CID=?", (code,))[0][0]
    assert new_name.startswith("%d_" % fid) and new_name.endswith(".zip")
    page = admin.get(url)
    href = re.search(r'href="([^"]*ProjectCode/[^"]*)"', page.text).group(1)
    assert admin.session.get(admin.url(href.lstrip("/"))).content == b"PK new"
    admin.post_back(page, {"TableView$ctl02$CBSelect": "on"}, button="btnPTestAll")
    assert db("SELECT count(*) FROM J1_FunctionCode WHERE CID=?", (code,)) == [(0,)]
    assert "ProjectVerify.aspx" in admin.post_back(admin.get(url), button="btnBack").url
