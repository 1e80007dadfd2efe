<%@ Page Language="C#" AutoEventWireup="true" Inherits="Qualatec.CMS.Web.Admin.admin_node_task" %>
<html>
<head runat="server"><title>结点任务</title></head>
<body><form id="form1" runat="server"></form></body>
</html>
