<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" Inherits="Solsabex.Web.Super.Template" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>模板管理</title></head>
<body>
<form id="form1" runat="server">
<p><a href="Template.aspx">模板目录</a> <a href="Template.aspx?Css=root">样式目录</a></p>
<div id="man_zone" runat="server"><% loadtemp(); %></div>
<textarea id="editbox" runat="server" rows="30" cols="120"></textarea>
<p><asp:Button ID="edittemp" runat="server" Text="保存" OnClick="edittemp_Click" /></p>
</form>
</body>
</html>
