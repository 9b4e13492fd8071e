<%@ Page Language="C#" AutoEventWireup="true" Inherits="Solsabex.Web.Super.EditUser" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>修改密码</title></head>
<body>
<form id="form1" runat="server">
<h2>修改密码</h2>
<p>用户名：<asp:TextBox ID="AdminName" runat="server" ReadOnly="true" /></p>
<p>新密码：<asp:TextBox ID="AdminPass" runat="server" TextMode="Password" /> <asp:Label ID="AdminPassTip" runat="server" /></p>
<p>确认密码：<asp:TextBox ID="SureAdminPass" runat="server" TextMode="Password" /> <asp:Label ID="SureAdminPassTip" runat="server" /></p>
<p><asp:Button ID="Submit" runat="server" Text="修改" OnClick="UpdateAdmin" /> <asp:Button ID="Back" runat="server" Text="返回" OnClick="Back_Click" /></p>
</form>
</body>
</html>
