<%@ Page Language="C#" AutoEventWireup="true" Inherits="Qualatec.CMS.Web.Admin.Default" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><title>管理首页</title></head>
<body>
    <form id="form1" runat="server"></form>
</body>
</html>
