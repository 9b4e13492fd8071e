<%@ Page Language="C#" AutoEventWireup="true" Inherits="Solsabex.Web.Super.ListTag" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>自定义标签</title></head>
<body>
<form id="form1" runat="server">
<p>标签：<asp:TextBox ID="Key" runat="server" /> <asp:Button ID="Button_Search" runat="server" Text="查询" OnClick="Search" /> <a href="Tag.aspx">添加标签</a></p>
<table border="1" cellspacing="0" cellpadding="3">
<tr><th>选择</th><th>标签</th><th>说明</th><th>操作</th></tr>
<asp:Repeater ID="Repeater_ListTag" runat="server" OnItemCommand="Repeater_ListTag_ItemCommand">
<ItemTemplate>
<tr>
<td><asp:CheckBox ID="CheckBox1" runat="server" /><asp:HiddenField ID="hidTagID" runat="server" Value='<%# Eval("ID") %>' /></td>
<td>&lt;%<%# Eval("Tag") %>%&gt;</td>
<td><%# Eval("Title") %></td>
<td><a href="Tag.aspx?id=<%# Eval("ID") %>&Key=<%# Server.UrlEncode(keywords) %>&Page=<%# currentpages %>">修改</a>
<asp:LinkButton ID="lbtDelete" runat="server" CommandName="lbtDelete" CommandArgument='<%# Eval("ID") %>' OnClientClick="return confirm('确定删除？')">删除</asp:LinkButton></td>
</tr>
</ItemTemplate>
</asp:Repeater>
</table>
<p><asp:Button ID="btnDel" runat="server" Text="删除选中" OnClick="btnDel_Click" OnClientClick="return confirm('确定删除选中的标签？')" />
<% for (int i = 1; i <= pages; i++) { %><a href="ListTag.aspx?Key=<%= Server.UrlEncode(keywords) %>&Page=<%= i %>"><%= i == int.Parse(currentpages) ? "[" + i + "]" : i.ToString() %></a> <% } %></p>
</form>
</body>
</html>
