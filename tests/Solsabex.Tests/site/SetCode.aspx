<%@ Page Language="C#" %>
<%-- Test helper copied into the test site only: sets the captcha as CodeImages.aspx does, to a value the tests know. --%>
<% Session["CheckCode"] = "ABCD"; %>ok
