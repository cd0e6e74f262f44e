"""Jobs 5, 9, 44-53: intention projects, the reminder panel and the developer pages."""
import datetime
import re

from seed import customer, last_id
from webclient import row_box

TODAY = datetime.date.today().isoformat()
YESTERDAY = (datetime.date.today() - datetime.timedelta(days=1)).isoformat()


def repeater_box(page, repeater, value):
    """The post name of the CBSelect of a Repeater row, found by its value."""
    for tag in re.findall(r"<input[^>]*>", page.text):
        name = re.search(r'name="(%s\$\w+\$CBSelect)"' % re.escape(repeater), tag)
        if name and 'value="%s"' % value in tag:
            return name.group(1)
    raise AssertionError("no CBSelect for %r in %s" % (value, repeater))


def intention(db, name, cust=None):
    db("INSERT INTO J1_IntentionProject (PName, ICustID, LinkMan) VALUES (?, ?, 'lm')", (name, cust))
    return last_id(db, "J1_IntentionProject")


def follow_up(db, pid, date, note):
    db("INSERT INTO J1_IntentionProjectHF (PID, IDate, Beizhu) VALUES (?, ?, ?)", (pid, date + " 00:00:00", note))
    return last_id(db, "J1_IntentionProjectHF")


def project(db, name, amount=0, demands=(), programmer=None):
    """A project with requirements (title, complete) and, when given, its developer; returns (pid, [fid])."""
    cust = customer(db, "cust of " + name)
    db("INSERT INTO J1_Project (PName, Amount, CustID, VerifyComplete) VALUES (?, ?, ?, 0)", (name, amount, cust))
    pid = last_id(db, "J1_Project")
    fids = []
    for title, complete in demands:
        db("INSERT INTO J1_FunctionDemand (PID, Content, Beizhu, Complete) VALUES (?, 'text', ?, ?)",
           (pid, title, complete))
        fids.append(last_id(db, "J1_FunctionDemand"))
    if programmer:
        db("INSERT INTO J1_Project_Programmer (PID, EID) VALUES (?, ?)", (pid, programmer))
    return pid, fids


def test_new_intention_with_a_new_customer_and_order_supervisor(admin, db):
    page = admin.get("Admin/IntentionsProject.aspx")
    assert page.status == 200 and "txtOrderSupervisor" in page.text
    page = admin.post_back(page, {"hfIsInsetCust": "1", "txtCustName": "IP新客户", "txtCustQQ": "778899",
                                  "txtPName": "IP意向一", "txtAmount": "1200", "txtLinkMan": "王五",
                                  "txtOrderSupervisor": "赵六", "txtOSbz": "每周跟进"}, button="btnSubmit")
    assert page.alerts == ["已保存信息"] and "IntentionsProjectList.aspx" in page.text
    cid = db("SELECT CID FROM J1_Customer WHERE CustName='IP新客户' AND CustQQ='778899'")[0][0]
    pid, icust = db("SELECT CID, ICustID FROM J1_IntentionProject WHERE PName='IP意向一'")[0]
    assert icust == cid
    assert db("SELECT OrderSupervisor, Beizhu FROM J1_OrderSupervisor WHERE PID=?", (pid,)) == [("赵六", "每周跟进")]
    listed = admin.get("Admin/IntentionsProjectList.aspx", where="IP意向一")
    assert "IP意向一" in listed.text and "IP新客户" in listed.text


def test_intention_list_search_links_and_refused_delete(admin, db, employee):
    linked = intention(db, "IPL有回访")
    follow_up(db, linked, YESTERDAY, "已联系")
    intention(db, "IPL无回访")
    page = admin.get("Admin/IntentionsProjectList.aspx")
    assert "location.href='IntentionsProject.aspx'" in page.text
    page = admin.post_back(page, {"txtQuery": "IPL"}, button="btnQuery")
    assert "IPL有回访" in page.text and "IPL无回访" in page.text and "IP意向一" not in page.text
    assert "locationUrl('IndentionProjectEdit.aspx','%d')" % linked in page.text
    refused = admin.post_back(page, {row_box(page, "IPL有回访"): "on"}, button="btnPTestAll")
    assert refused.alerts == ["该选项下存在与之关联的信息！ 无法删除！"] and "IPL有回访" in refused.text
    page = admin.post_back(page, {row_box(page, "IPL无回访"): "on"}, button="btnPTestAll")
    assert "IPL无回访" not in page.text and "IPL有回访" in page.text
    c, _ = employee("52,")
    assert c.get("Admin/IntentionsProjectList.aspx").url.endswith("/NotPs.aspx")


def test_edit_intention_and_its_order_supervisors(admin, db):
    pid = intention(db, "IPE编辑前", customer(db, "IPE客户"))
    url = "Admin/IndentionProjectEdit.aspx?cid=%d&where=&pageindex=1" % pid
    page = admin.get(url)
    assert page.fields["txtPName"] == "IPE编辑前"
    page = admin.post_back(page, {"hfCurrentEditID": "-1", "txtOrderSupervisor": "跟单甲", "txtOSbz": "首次"},
                           button="btnOSSave")
    assert page.alerts == ["录入成功"]
    page = admin.get(url)
    assert "跟单甲" in page.text
    sid = db("SELECT CID FROM J1_OrderSupervisor WHERE PID=?", (pid,))[0][0]
    page = admin.post_back(page, {"hfCurrentEditID": str(sid), "txtOrderSupervisor": "跟单乙", "txtOSbz": "改过"},
                           button="btnOSSave")
    assert page.alerts == ["保存成功"]
    page = admin.get(url)
    assert "跟单乙" in page.text and "跟单甲" not in page.text
    page = admin.post_back(page, {row_box(page, "跟单乙", "OrderSuperView"): "on"}, button="btnDeleteSBAll")
    assert "跟单乙" not in page.text
    page = admin.post_back(page, {"txtPName": "IPE编辑后"}, button="btnSubmit")
    assert page.url.split("?")[0].endswith("/IntentionsProjectList.aspx") and "IPE编辑后" in page.text


def test_follow_up_insert_edit_details_delete(admin, db, employee):
    pid = intention(db, "IPH回访项目")
    q = "?cid=%d&where=O'Neil&pageindex=1" % pid
    page = admin.get("Admin/IndentionProjectHFInsert.aspx" + q)
    page = admin.post_back(page, {"txtHFDate": TODAY, "txtBeizhu": "电话回访"}, button="btnSubmit")
    assert page.alerts == ["已保存信息"]
    assert re.search(r"href='([^']*)';", page.text).group(1).endswith("pageindex=1")
    c, _ = employee("53,73,")
    assert c.get("Admin/IndentionProjectHFInsert.aspx" + q).url.endswith("/NotPs.aspx")
    c, _ = employee("53,72,")
    assert "txtBeizhu" in c.get("Admin/IndentionProjectHFInsert.aspx" + q).text
    page = admin.get("Admin/IndentionProjectHFEdit.aspx" + q)
    assert "电话回访" in page.text and TODAY in page.text
    hf = db("SELECT CID FROM J1_IntentionProjectHF WHERE PID=?", (pid,))[0][0]
    page = admin.post_back(page, {"hfEditID": str(hf), "txtIDate": YESTERDAY, "txtBeizhu": "上门回访"},
                           button="btnSubmit")
    page = admin.get("Admin/IndentionProjectHFEdit.aspx" + q)
    assert "上门回访" in page.text and YESTERDAY in page.text and "电话回访" not in page.text
    details = admin.get("Admin/ProjectIntentionhfts.aspx", cid=hf)
    assert details.fields["txtPName"] == "IPH回访项目" and details.fields["txtBeizhu"].strip() == "上门回访"
    page = admin.post_back(page, {row_box(page, "上门回访"): "on"}, button="btnPTestAll")
    assert "上门回访" not in admin.get("Admin/IndentionProjectHFEdit.aspx" + q).text


def test_popup_lists_for_admin_hide_ticked_rows(admin, db):
    unfinished, _ = project(db, "PP未完成未付款", amount=500, demands=[("需求一", 0)])
    unverified, _ = project(db, "PP待审核", demands=[("需求二", 1)])
    db("INSERT INTO J1_ProjectService (PID, IDate, Beizhu) VALUES (?, ?, 'PP服务')", (unfinished, YESTERDAY + " 00:00:00"))
    hf = follow_up(db, intention(db, "PP意向回访"), TODAY, "PP回访备注")
    page = admin.get("DH/PopupPanel.aspx")
    for text in ("PP未完成未付款", "PP待审核", "PP服务", "PP意向回访", 'href="#Fill"'):
        assert text in page.text
    assert "<a href='../Admin/ProjectNotComplete.aspx'>PP未完成未付款</a>" in page.text
    empty = admin.post_back(page, {repeater_box(page, "rptIProjectHF", hf): str(hf)}, button="btnSubmit")
    assert empty.alerts == ["没有设置间隔！"] and "PP意向回访" in empty.text
    page = admin.post_back(page, {repeater_box(page, "rptIProjectHF", hf): str(hf),
                                  repeater_box(page, "rptNotVerifyProject", unverified): str(unverified),
                                  "rblSetDay": "7"}, button="btnSubmit")
    assert "PP意向回访" not in page.text and "PP待审核" not in page.text
    assert "PP未完成未付款" in page.text and "PP服务" in page.text
    assert "PP意向回访" not in admin.get("DH/PopupPanel.aspx").text


def test_popup_for_salesman_shows_own_follow_ups(employee, db):
    c, eid = employee("53,", state=1)
    follow_up(db, intention(db, "PS自己的", customer(db, "PS客户", Sales=eid)), TODAY, "x")
    follow_up(db, intention(db, "PS别人的", customer(db, "PS他人客户")), TODAY, "y")
    page = c.get("DH/PopupPanel.aspx")
    assert "PS自己的" in page.text and "PS别人的" not in page.text and 'href="#Fill"' not in page.text


def test_developer_progress_to_100_moves_project_to_verify(employee, db, admin):
    dev, eid = employee("", state=2)
    pid, (fid,) = project(db, "DV开发项目", demands=[("DV需求", 0)], programmer=eid)
    project(db, "DV别人的项目", demands=[("别人的需求", 0)])
    page = dev.get("Emp/NotCompleteProject.aspx")
    assert "DV开发项目" in page.text and "DV需求" in page.text and "DV别人的项目" not in page.text
    assert "locationUrl('../Admin/FuntionLook.aspx', %d, 's=p')" % fid in page.text
    assert "locationUrl('ProgressNew.aspx', %d)" % fid in page.text
    assert "DV开发项目" in dev.get("DH/PopupPanel.aspx").text
    assert "DV开发项目" not in dev.post_back(page, {"txtQuery": "不存在"}, button="btnQuery").text
    progress = dev.get("Emp/ProgressNew.aspx?cid=%d&where=&pageindex=1" % fid)
    over = dev.post_back(progress, {"txtProgress": "150"}, button="btnSubmit")
    assert over.alerts == ["值超出100%"]
    page = dev.post_back(progress, {"txtProgress": "100"}, button="btnSubmit")
    assert page.url.split("?")[0].endswith("/Emp/NotCompleteProject.aspx") and "DV开发项目" not in page.text
    assert db("SELECT Progress FROM J1_FunctionProgress WHERE FID=?", (fid,)) == [(100,)]
    assert "DV开发项目" in dev.get("Emp/MyProject.aspx").text
    assert "DV开发项目" in admin.get("Admin/ProjectVerify.aspx").text
    mine = dev.get("Emp/MyProject.aspx")
    assert "DV开发项目" not in dev.post_back(mine, {"txtQuery": "不存在"}, button="btnQuery").text


def test_code_upload_takes_zip_and_refuses_txt(employee, db):
    dev, eid = employee("", state=2)
    _, (fid,) = project(db, "CU上传项目", demands=[("CU需求", 0)], programmer=eid)
    url = "Emp/CodeUp.aspx?cid=%d&where=&pageindex=1" % fid
    page = dev.get(url)
    refused = dev.post_back(page, {"txtBeizhu": "txt"}, button="btnSubmit",
                            files={"FileUpload": ("a.txt", b"hello", "text/plain")})
    assert refused.alerts and refused.alerts[0].startswith("文件格式不符")
    assert db("SELECT count(*) FROM J1_FunctionCode WHERE FID=?", (fid,)) == [(0,)]
    page = dev.post_back(dev.get(url), {"txtBeizhu": "第一版"}, button="btnSubmit",
                         files={"FileUpload": ("code.zip", b"PK\x05\x06" + b"\0" * 18, "application/zip")})
    assert page.url.split("?")[0].endswith("/Emp/NotCompleteProject.aspx")
    assert db("SELECT Beizhu FROM J1_FunctionCode WHERE FID=?", (fid,)) == [("第一版",)]
    assert db("SELECT FileName FROM J1_FunctionCode WHERE FID=?", (fid,))[0][0].endswith(".zip")
