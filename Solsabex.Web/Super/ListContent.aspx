<%@ Page Language="C#" AutoEventWireup="true" Inherits="Solsabex.Web.Super.ListContent" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>内容管理</title></head>
<body>
<form id="form1" runat="server">
<p><asp:DropDownList ID="DdlMenu" runat="server" AutoPostBack="true" OnSelectedIndexChanged="SelectedList" />
标题：<asp:TextBox ID="Key" runat="server" /> <asp:Button ID="Button_Search" runat="server" Text="查询" OnClick="Search" />
<a href="Content.aspx">添加内容</a></p>
<table border="1" cellspacing="0" cellpadding="3">
<tr><th>选择</th><th>标题</th><th>栏目</th><th>发布时间</th><th>点击</th><th>显示</th><th>推荐</th><th>操作</th></tr>
<asp:Repeater ID="Repeater_Content" runat="server" OnItemCommand="Repeater_Content_ItemCommand">
<ItemTemplate>
<tr>
<td><asp:CheckBox ID="CheckBox1" runat="server" /><asp:HiddenField ID="hidContentID" runat="server" Value='<%# Eval("ID") %>' /></td>
<td><%# Eval("Title") %></td>
<td><%# ClassName(Eval("ClassId").ToString()) %></td>
<td><%# Eval("PostTime", "{0:yyyy-MM-dd}") %></td>
<td><%# Eval("Hits") %></td>
<td><a href="ListContent.aspx?Act=show&Id=<%# Eval("ID") %>&ReId=<%# Eval("IsShow") %>"><%# Eval("IsShow").ToString() == "1" ? "是" : "否" %></a></td>
<td><a href="ListContent.aspx?Act=recommend&Id=<%# Eval("ID") %>&ReId=<%# Eval("IsRecommend") %>"><%# Eval("IsRecommend").ToString() == "1" ? "是" : "否" %></a></td>
<td><asp:LinkButton ID="lbtView" runat="server" CommandName="lbtView" CommandArgument='<%# Eval("ID") %>'>修改</asp:LinkButton>
<asp:LinkButton ID="lbtDelete" runat="server" CommandName="lbtDelete" CommandArgument='<%# Eval("ID") %>' OnClientClick="return confirm('确定删除？')">删除</asp:LinkButton></td>
</tr>
</ItemTemplate>
</asp:Repeater>
</table>
<p><asp:Button ID="btnDel" runat="server" Text="删除选中" OnClick="btnDel_Click" OnClientClick="return confirm('确定删除选中的内容？')" />
<% for (int i = 1; i <= pages; i++) { %><a href="ListContent.aspx?Key=<%= Server.UrlEncode(keywords) %>&ClassId=<%= classid %>&Page=<%= i %>"><%= i == int.Parse(currentpages) ? "[" + i + "]" : i.ToString() %></a> <% } %></p>
</form>
</body>
</html>
