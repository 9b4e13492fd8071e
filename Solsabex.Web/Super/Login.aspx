<%@ Page Language="C#" AutoEventWireup="true" Inherits="Solsabex.Web.Super.Login" %>
<!DOCTYPE html>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>管理员登录</title></head>
<body>
<form id="form1" runat="server">
<h2>管理员登录</h2>
<p>用户名：<input type="text" id="adminname" runat="server" />
<asp:RequiredFieldValidator ID="adminnameValidator" runat="server" ControlToValidate="adminname" ErrorMessage="请输入用户名" /></p>
<p>密　码：<input type="password" id="adminpassword" runat="server" />
<asp:RequiredFieldValidator ID="adminpasswordValidator" runat="server" ControlToValidate="adminpassword" ErrorMessage="请输入密码" /></p>
<p>验证码：<input type="text" id="code" runat="server" size="6" /> <img src="../CodeImages.aspx" alt="验证码" onclick="this.src='../CodeImages.aspx?'+new Date().getTime()" />
<asp:RequiredFieldValidator ID="codeFieldValidator" runat="server" ControlToValidate="code" ErrorMessage="请输入验证码" /></p>
<p><asp:ImageButton ID="ImageLogin" runat="server" AlternateText="登录" OnClick="ImageLogin_Click" /></p>
</form>
</body>
</html>
