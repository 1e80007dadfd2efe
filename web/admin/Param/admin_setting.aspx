<%@ Page Language="C#" AutoEventWireup="true" Inherits="Qualatec.CMS.Web.Admin.admin_setting" %>
<%@ Register TagPrefix="q" Namespace="Qualatec.Base.Control" Assembly="Qualatec.Base.Control" %>
<html>
<head runat="server"><title>系统设置</title><script src="../js/admin.js"></script></head>
<body>
<form id="Form2" runat="server">
<p><%= m_title %> <%= m_linkStr %> <a href="Param_save.aspx?cid=<%= GetRequestViewState("cid") %>">添加参数</a></p>
<table border="1">
<q:Literal ID="ltFormItem" runat="server" Text='<tr><td>{0}</td><td>{1}</td><td>{2}</td><td>{3}</td></tr>' />
</table>
<q:Button ID="btnSubmit" runat="server" Text="保存" OnClick="btnSubmit_Click" />
</form>
</body>
</html>
