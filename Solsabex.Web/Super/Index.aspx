<%@ Page Language="C#" AutoEventWireup="true" Inherits="Solsabex.Web.Super.Index" %>
<!DOCTYPE html>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>管理中心</title></head>
<frameset rows="50,*">
<frame name="top" src="TopFrame.aspx" scrolling="no" />
<frameset cols="180,*">
<frame name="left" src="SwitchFrame.aspx" />
<frame name="main" src="MainFrame.aspx" />
</frameset>
</frameset>
</html>
