<%@ Page Language="C#" AutoEventWireup="true" Inherits="Solsabex.Web.Super.ListUser" %>
<!DOCTYPE html>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>管理员列表</title></head>
<body>
<form id="form1" runat="server">
<p>用户名：<asp:TextBox ID="Key" runat="server" /> <asp:Button ID="Button_Search" runat="server" Text="查询" OnClick="Search" /> <a href="AddUser.aspx">添加管理员</a></p>
<table border="1" cellspacing="0" cellpadding="3">
<tr><th>选择</th><th>用户名</th><th>登录IP</th><th>登录时间</th><th>操作</th></tr>
<asp:Repeater ID="Repeater_ListUser" runat="server" OnItemCommand="Repeater_ListUser_ItemCommand">
<ItemTemplate>
<tr>
<td><asp:CheckBox ID="CheckBox1" runat="server" /><asp:HiddenField ID="hidAdminID" runat="server" Value='<%# Eval("ID") %>' /></td>
<td><%# Eval("AdminName") %></td>
<td><%# Eval("LoginIp") %></td>
<td><%# Eval("LoginTime") %></td>
<td><a href="EditUser.aspx?EditId=<%# Eval("ID") %>&Key=<%# Server.UrlEncode(keywords) %>&Page=<%# currentpages %>">修改</a>
<asp:LinkButton ID="lbtDelete" runat="server" CommandName="lbtDelete" CommandArgument='<%# Eval("ID") %>' OnClientClick="return confirm('确定删除？')">删除</asp:LinkButton></td>
</tr>
</ItemTemplate>
</asp:Repeater>
</table>
<p><asp:Button ID="btnDel" runat="server" Text="删除选中" OnClick="btnDel_Click" OnClientClick="return confirm('确定删除选中的帐号？')" />
<% for (int i = 1; i <= pages; i++) { %><a href="ListUser.aspx?Key=<%= Server.UrlEncode(keywords) %>&Page=<%= i %>"><%= i == int.Parse(currentpages) ? "[" + i + "]" : i.ToString() %></a> <% } %></p>
</form>
</body>
</html>
