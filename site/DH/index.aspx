<%@ Page Language="C#" AutoEventWireup="true" Inherits="DH_index" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>客户与项目管理</title></head>
<frameset cols="200,*">
    <frame name="left" src="leftframe.aspx" />
    <frame name="main" src="PopupPanel.aspx" />
</frameset>
</html>
