<%@ Page Language="C#" AutoEventWireup="true" Inherits="Qualatec.CMS.Web.Admin.logout" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>退出登录</title></head>
<body>
    <form id="form1" runat="server"></form>
</body>
</html>
