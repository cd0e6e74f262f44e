"""Jobs 1-4 and 6: sign-in, log-out, the frames and the menu."""


def test_admin_signs_in_to_the_frames_and_full_menu(client):
    page = client.login_admin()
    assert page.url.endswith("/DH/index.aspx")
    assert 'src="leftframe.aspx"' in page.text and 'src="PopupPanel.aspx"' in page.text
    menu = client.get("DH/leftframe.aspx").text
    for url in ("../Admin/AdminPs.aspx", "../Admin/Set/Department.aspx", "../Admin/Manager/RoleList.aspx",
                "../Admin/NewCustomerList.aspx", "../Admin/ProjectList.aspx", "../Admin/IntentionsProject.aspx"):
        assert url in menu


def test_wrong_password_or_empty_field_stays_on_the_login_page(client):
    page = client.login("admin", "wrong", admin=True)
    assert page.alerts == ["管理员用户名或密码错误！"]
    page = client.login("nobody", "wrong")
    assert page.alerts == ["用户名或密码错误！"]
    page = client.login("admin", "", admin=True)
    assert page.url.endswith("/Default.aspx") and not page.alerts
    assert "top.location.href" in client.get("DH/leftframe.aspx").text


def test_employee_menu_follows_the_role(employee):
    c, _ = employee("1,2,41,", state=2)
    menu = c.get("DH/leftframe.aspx").text
    assert "../Admin/Set/Department.aspx" in menu and "../Admin/CustomerList.aspx" in menu
    assert "../Emp/NotCompleteProject.aspx" in menu and "../Emp/AdminPs.aspx" in menu
    assert "../Admin/Set/Edu.aspx" not in menu and "../Admin/ProjectList.aspx" not in menu


def test_employee_without_permissions_is_sent_to_notps(employee):
    c, _ = employee("")
    page = c.get("DH/leftframe.aspx")
    assert page.url.endswith("/NotPs.aspx") and "没有访问此页面的权限" in page.text


def test_exit_clears_the_sign_in(admin):
    page = admin.get("Exit.aspx")
    assert "Default.aspx" in page.text
    assert not admin.session.cookies.get("@UserName")
    assert "top.location.href" in admin.get("DH/leftframe.aspx").text


def test_a_user_cookie_set_by_hand_signs_no_one_in(client, employee):
    assert client.get("DH/PopupPanel.aspx").status == 200
    client.session.cookies.set("@UserName", "-1")
    assert "top.location.href" in client.get("Admin/Set/Department.aspx").text
    c, _ = employee("1,")
    assert "top.location.href" not in c.get("Admin/Set/Department.aspx").text
    _, other = employee("1,2,3,4,")
    c.session.cookies.set("@UserName", None)
    c.session.cookies.set("@UserName", str(other))
    assert "top.location.href" in c.get("Admin/Set/Department.aspx").text
