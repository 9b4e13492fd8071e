<%@ Page Language="C#" AutoEventWireup="true" Inherits="Solsabex.Web.Super.SwitchFrame" %>
<!DOCTYPE html>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>菜单</title></head>
<body>
<form id="form1" runat="server">
<ul>
<li><a href="ListClass.aspx" target="main">栏目管理</a></li>
<li><a href="ListContent.aspx" target="main">内容管理</a></li>
<li><a href="Content.aspx" target="main">添加内容</a></li>
<li><a href="ListTag.aspx" target="main">自定义标签</a></li>
<li><a href="Tag.aspx" target="main">添加标签</a></li>
<li><a href="ListFeedBack.aspx" target="main">留言管理</a></li>
<li><a href="Center.aspx" target="main">缓存管理</a></li>
<li><a href="Template.aspx" target="main">模板管理</a></li>
<li><a href="Template.aspx?Css=root" target="main">样式管理</a></li>
<li><a href="ListUser.aspx" target="main">管理员列表</a></li>
<li><a href="AddUser.aspx" target="main">添加管理员</a></li>
<li><a href="MainFrame.aspx" target="main">管理首页</a></li>
</ul>
</form>
</body>
</html>
