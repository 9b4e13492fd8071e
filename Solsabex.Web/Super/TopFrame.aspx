<%@ Page Language="C#" AutoEventWireup="true" Inherits="Solsabex.Web.Super.TopFrame" %>
<!DOCTYPE html>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>管理中心</title></head>
<body>
<form id="form1" runat="server">
<b>Solsabex 管理中心</b> 当前用户：<span id="adminname"></span> <a href="LoginOut.aspx" target="_top">退出</a>
</form>
<script type="text/javascript">
var session = new XMLHttpRequest();
session.onload = function () { document.getElementById("adminname").innerHTML = session.responseText; };
session.open("GET", "GetSessionData.aspx");
session.send();
</script>
</body>
</html>
