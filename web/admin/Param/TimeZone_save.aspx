<%@ Page Language="C#" AutoEventWireup="true" Inherits="Qualatec.CMS.Web.Admin.TimeZone_save" %>
<%@ Register TagPrefix="q" Namespace="Qualatec.Base.Control" Assembly="Qualatec.Base.Control" %>
<html>
<head id="Head1" runat="server"><title>时区</title><script src="../js/admin.js"></script></head>
<body>
<form id="form1" runat="server">
<table>
<tr><td colspan="2"><%= m_IsAdd ? "添加时区" : "修改时区" %> <%= m_Title %></td></tr>
<tr><td>时区名称</td><td><q:TextBox ID="txtName" runat="server" /></td></tr>
<tr><td>时差</td><td><q:TextBox ID="txtValue" runat="server" /></td></tr>
</table>
<q:Button ID="btnSubmit" runat="server" Text="保存" OnClick="btnSubmit_Click" />
</form>
</body>
</html>
