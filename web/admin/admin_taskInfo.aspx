<%@ Page Language="C#" AutoEventWireup="true" Inherits="Qualatec.CMS.Web.admin_taskInfo" %>
<html>
<head runat="server"><title>任务信息</title></head>
<body><form id="form1" runat="server"></form></body>
</html>
