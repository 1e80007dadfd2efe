<%@ Page Language="C#" AutoEventWireup="true" Inherits="Qualatec.CMS.Web.Admin.GetCheckCode" %>
<html>
<head id="Head1" runat="server"><title></title></head>
<body></body>
</html>
