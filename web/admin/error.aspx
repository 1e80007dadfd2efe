<%@ Page Language="C#" AutoEventWireup="true" Inherits="Qualatec.CMS.Web.Admin.error" %>
<html>
<head runat="server"><title>出错了</title></head>
<body>
<form id="form1" runat="server">
<p><%= Server.HtmlEncode(Request.QueryString["msg"] ?? "出错了") %></p>
<p><a href="javascript:history.back()">返回</a></p>
</form>
</body>
</html>
