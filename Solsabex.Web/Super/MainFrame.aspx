<%@ Page Language="C#" AutoEventWireup="true" Inherits="Solsabex.Web.Super.MainFrame" %>
<!DOCTYPE html>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>管理首页</title></head>
<body>
<form id="form1" runat="server">
<h2>欢迎使用 Solsabex 管理中心</h2>
<p>请从左侧菜单选择要管理的项目。</p>
</form>
</body>
</html>
