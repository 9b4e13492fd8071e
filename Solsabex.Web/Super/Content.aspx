<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" Inherits="Solsabex.Web.Super.Content" %>
<%@ Register Assembly="FredCK.FCKeditorV2" Namespace="FredCK.FCKeditorV2" TagPrefix="FCKeditorV2" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>内容编辑</title>
<script type="text/javascript">
function CheckAddContent() {
    if (document.getElementById("MainTitle").value.replace(/\s/g, "") == "") { alert("请输入标题！"); return false; }
    if (document.getElementById("DdlMenu").value == "") { alert("请选择所属分类！"); return false; }
    return true;
}
</script>
</head>
<body>
<form id="form1" runat="server" enctype="multipart/form-data">
<p>标题：<asp:TextBox ID="MainTitle" runat="server" Columns="60" /></p>
<p>所属分类：<asp:DropDownList ID="DdlMenu" runat="server" /></p>
<p>副标题：<asp:TextBox ID="SubTitle" runat="server" Columns="60" /></p>
<p>关键词：<asp:TextBox ID="Keyword" runat="server" Columns="60" /></p>
<p>描述：<asp:TextBox ID="Description" runat="server" Columns="60" /></p>
<p>转向地址：<asp:TextBox ID="RedirectUrl" runat="server" Columns="60" /></p>
<p>摘要简介：<br /><FCKeditorV2:FCKeditor ID="Introduction" runat="server" Rows="4" Columns="80" /></p>
<p>详细内容：<br /><FCKeditorV2:FCKeditor ID="FckContent" runat="server" Rows="15" Columns="80" /></p>
<p>图片：<asp:TextBox ID="BigPic" runat="server" /> <asp:FileUpload ID="FileUpload1" runat="server" /></p>
<p>点击数：<asp:TextBox ID="Hits" runat="server" Text="0" Columns="6" />
<asp:CheckBox ID="IsShow" runat="server" Text="显示" Checked="true" /> <asp:CheckBox ID="IsRecommend" runat="server" Text="推荐" /></p>
<p>作者：<asp:TextBox ID="Author" runat="server" /> 发布时间：<asp:TextBox ID="PostTime" runat="server" /></p>
<p><asp:Button ID="AddContent" runat="server" Text="添加" OnClick="AddContent_Click" />
<asp:Button ID="EditContent" runat="server" Text="修改" OnClick="EditContent_Click" /> <a href="ListContent.aspx">返回列表</a></p>
</form>
</body>
</html>
