<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" Inherits="Solsabex.Web.Super.Tag" %>
<%@ Register Assembly="FredCK.FCKeditorV2" Namespace="FredCK.FCKeditorV2" TagPrefix="FCKeditorV2" %>
<!DOCTYPE html>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>标签编辑</title></head>
<body>
<form id="form1" runat="server">
<p>标签名：<asp:TextBox ID="TagName" runat="server" />
<asp:RequiredFieldValidator ID="TagNameValidator" runat="server" ControlToValidate="TagName" ErrorMessage="请输入标签名" /> (模板中写作 &lt;%标签名%&gt;)</p>
<p>说明：<asp:TextBox ID="TagAsName" runat="server" />
<asp:RequiredFieldValidator ID="TagAsNameValidator" runat="server" ControlToValidate="TagAsName" ErrorMessage="请输入说明" /></p>
<p>内容：<br /><FCKeditorV2:FCKeditor ID="TagContent" runat="server" Rows="15" Columns="80" /></p>
<p><asp:Button ID="bnadd" runat="server" Text="添加" OnClick="AddTag" />
<asp:Button ID="bnedit" runat="server" Text="修改" OnClick="EditTag" Visible="false" /> <a href="ListTag.aspx">返回列表</a></p>
</form>
</body>
</html>
