<%@ Page Language="C#" AutoEventWireup="true" Inherits="Solsabex.Web.Super.ListClass" %>
<!DOCTYPE html>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>栏目管理</title>
<script type="text/javascript">
function ChkInput() {
    if (document.getElementById("txtClassName").value.replace(/\s/g, "") == "") { alert("请输入栏目名称！"); return false; }
    return true;
}
</script>
</head>
<body>
<form id="form1" runat="server">
<p>上级栏目：<asp:DropDownList ID="DdlMenu" runat="server" /> 栏目名称：<asp:TextBox ID="txtClassName" runat="server" />
<asp:HiddenField ID="HidClassId" runat="server" />
<asp:Button ID="btnAdd" runat="server" Text="添加栏目" OnClick="btnAdd_Click" />
<asp:Button ID="btnEdit" runat="server" Text="保存修改" OnClick="btnEdit_Click" Visible="false" /></p>
<table border="1" cellspacing="0" cellpadding="3">
<tr><th>栏目</th><th>排序</th><th>栏目模板</th><th>内容模板</th><th>操作</th></tr>
<asp:Repeater ID="rptMenuList" runat="server" OnItemDataBound="rptMenuList_ItemDataBound" OnItemCommand="rptMenuList_ItemCommand">
<ItemTemplate>
<tr>
<td><asp:Literal ID="LitFirst" runat="server" /><asp:Label ID="ClassName" runat="server" Text='<%# Eval("ClassName") %>' />
<asp:HiddenField ID="txtClassId" runat="server" Value='<%# Eval("ClassId") %>' /><asp:HiddenField ID="txtIsShow" runat="server" Value='<%# Eval("ClassShow") %>' /></td>
<td><asp:TextBox ID="txtOrder" runat="server" Text='<%# Eval("ClassOrder") %>' Columns="4" /></td>
<td><asp:DropDownList ID="txtType" runat="server" /></td>
<td><asp:DropDownList ID="contenttemp" runat="server" /></td>
<td><asp:LinkButton ID="btnedit" runat="server" CommandName="btnedit">修改</asp:LinkButton>
<asp:LinkButton ID="btnshow" runat="server" CommandName="btnshow" />
<asp:LinkButton ID="btndelete" runat="server" CommandName="btndelete" OnClientClick="return confirm('确定删除该栏目？')">删除</asp:LinkButton></td>
</tr>
</ItemTemplate>
</asp:Repeater>
</table>
<p><asp:Button ID="BtnSave" runat="server" Text="保存排序和模板" OnClick="BtnSave_Click" /></p>
</form>
</body>
</html>
