<%@ Page Language="C#" AutoEventWireup="true" Inherits="Solsabex.Web.Super.Center" %>
<!DOCTYPE html>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>缓存管理</title></head>
<body>
<form id="form1" runat="server">
<h2>缓存管理</h2>
<p><asp:LinkButton ID="ClearAllCache" runat="server" OnClick="ClearAll">清空所有缓存</asp:LinkButton></p>
<p><asp:LinkButton ID="ClearIndex" runat="server" OnClick="ClearIndexCache">清空首页缓存</asp:LinkButton> 已清除：<asp:Label ID="index" runat="server" /></p>
<p><asp:LinkButton ID="tempcache" runat="server" OnClick="ClearTempCache">清空模板缓存</asp:LinkButton> 已清除：<asp:Label ID="temptip" runat="server" /></p>
<p><asp:LinkButton ID="classnode" runat="server" OnClick="ClearListCache">清空栏目列表缓存</asp:LinkButton> 已清除：<asp:Label ID="list" runat="server" /></p>
<p><asp:LinkButton ID="treecache" runat="server" OnClick="ClearTreeCache">清空栏目树缓存</asp:LinkButton> 已清除：<asp:Label ID="tree" runat="server" /></p>
</form>
</body>
</html>
