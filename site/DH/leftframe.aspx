<%@ Page Language="C#" AutoEventWireup="true" Inherits="DH_leftframe" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>菜单</title>
    <style>body { font-size: 13px; } h4 { margin: 8px 0 2px; background: #dde; padding: 3px; } ul { margin: 0; padding-left: 18px; }</style>
    <script type="text/javascript">
        // 菜单：按标题分组的链接，在主框架中打开
        function outlook() {
            this.titles = [];
            this.addtitle = function (title, group, open) { this.titles.push({ title: title, items: [] }); return this.titles.length - 1; };
            this.additem = function (text, t, url) { this.titles[t].items.push({ text: text, url: url }); };
            this.render = function () {
                for (var i = 0; i < this.titles.length; i++) {
                    var g = this.titles[i], html = '<h4>' + g.title + '</h4><ul>';
                    for (var j = 0; j < g.items.length; j++)
                        html += '<li><a href="' + g.items[j].url + '" target="main">' + g.items[j].text + '</a></li>';
                    document.write(html + '</ul>');
                }
            };
        }
    </script>
</head>
<body>
    <script type="text/javascript">
<%= builderPurview() %>
        outlookbar.render();
    </script>
    <p><a href="../Exit.aspx" target="_top">退出系统</a></p>
</body>
</html>
