<%@ Page Language="C#" AutoEventWireup="true" Inherits="Qualatec.CMS.Web.Admin.FormInputLimitType_save" %>
<%@ Register TagPrefix="q" Namespace="Qualatec.Base.Control" Assembly="Qualatec.Base.Control" %>
<html>
<head id="Head1" runat="server"><title>录入限制</title><script src="../js/admin.js"></script></head>
<body>
<form id="form1" runat="server">
<table>
<tr><td>名称</td><td><q:TextBox ID="txtName" runat="server" /></td></tr>
<tr><td>Key</td><td><q:TextBox ID="txtKeyWord" runat="server" /></td></tr>
<tr><td>正则</td><td><q:TextBox ID="txtRegStr" runat="server" /></td></tr>
</table>
<q:Button ID="btnSubmit" runat="server" Text="保存" OnClick="btnSubmit_Click" />
</form>
</body>
</html>
