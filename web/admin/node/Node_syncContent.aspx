<%@ Page Language="C#" AutoEventWireup="true" Inherits="Qualatec.CMS.Web.Admin.Node_syncContent" %>
<html>
<head runat="server"><title>同步内容</title></head>
<body><form id="form1" runat="server"></form></body>
</html>
