<%@ Page Language="C#" AutoEventWireup="true" Inherits="Solsabex.Web.Super.ListFeedBack" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>留言管理</title></head>
<body>
<form id="form1" runat="server">
<p>申请类型或客户：<asp:TextBox ID="Key" runat="server" /> <asp:Button ID="Button_Search" runat="server" Text="查询" OnClick="Search" /></p>
<table border="1" cellspacing="0" cellpadding="3">
<tr><th>选择</th><th>申请类型</th><th>客户</th><th>内容</th><th>操作</th></tr>
<asp:Repeater ID="Repeater_Feed" runat="server" OnItemCommand="Repeater_Feed_ItemCommand">
<ItemTemplate>
<tr>
<td><asp:CheckBox ID="CheckBox1" runat="server" /><asp:HiddenField ID="hidFeedID" runat="server" Value='<%# Eval("ID") %>' /></td>
<td><%# Eval("Subject") %></td>
<td><%# Eval("Customer") %></td>
<td><%# viewmes((int)Eval("ID")) %></td>
<td><asp:LinkButton ID="lbtDelete" runat="server" CommandName="lbtDelete" CommandArgument='<%# Eval("ID") %>' OnClientClick="return confirm('确定删除？')">删除</asp:LinkButton></td>
</tr>
</ItemTemplate>
</asp:Repeater>
</table>
<p><asp:Button ID="btnDel" runat="server" Text="删除选中" OnClick="btnDel_Click" OnClientClick="return confirm('确定删除选中的留言？')" />
<% for (int i = 1; i <= pages; i++) { %><a href="ListFeedBack.aspx?Key=<%= Server.UrlEncode(keywords) %>&Page=<%= i %>"><%= i == int.Parse(currentpages) ? "[" + i + "]" : i.ToString() %></a> <% } %></p>
</form>
</body>
</html>
