<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_NotPs" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>没有权限</title></head>
<body>
    <h3>您没有访问此页面的权限！</h3>
    <a href="javascript:history.back()">返回</a>
</body>
</html>
