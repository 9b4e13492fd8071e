<%@ Page Language="C#" AutoEventWireup="true" Inherits="Solsabex.Web.Super.AddUser" %>
<!DOCTYPE html>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>添加管理员</title></head>
<body>
<form id="form1" runat="server">
<h2>添加管理员</h2>
<p>用户名：<asp:TextBox ID="AdminName" runat="server" />
<asp:RequiredFieldValidator ID="AdminNameValidator" runat="server" ControlToValidate="AdminName" ErrorMessage="请输入用户名" />
<asp:Label ID="AdminNameTip" runat="server" /></p>
<p>密　码：<asp:TextBox ID="AdminPass" runat="server" TextMode="Password" />
<asp:RequiredFieldValidator ID="AdminPassValidator" runat="server" ControlToValidate="AdminPass" ErrorMessage="请输入密码" />
<asp:Label ID="AdminPassTip" runat="server" /></p>
<p>确认密码：<asp:TextBox ID="SureAdminPass" runat="server" TextMode="Password" />
<asp:RequiredFieldValidator ID="SureAdminPassValidator" runat="server" ControlToValidate="SureAdminPass" ErrorMessage="请再次输入密码" />
<asp:Label ID="SureAdminPassTip" runat="server" /></p>
<p><asp:Button ID="Submit" runat="server" Text="添加" OnClick="AddAdmin" /> <a href="ListUser.aspx">返回列表</a></p>
</form>
</body>
</html>
