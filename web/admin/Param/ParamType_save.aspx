<%@ Page Language="C#" AutoEventWireup="true" Inherits="Qualatec.CMS.Web.Admin.ParamType_save" %>
<%@ Register TagPrefix="q" Namespace="Qualatec.Base.Control" Assembly="Qualatec.Base.Control" %>
<html>
<head runat="server"><title>参数类型</title><script src="../js/admin.js"></script></head>
<body>
<form id="Form1" runat="server">
<table>
<tr><td colspan="2"><%= m_IsAdd ? "添加参数类型" : "修改参数类型" %> <%= m_linkStr %></td></tr>
<tr><td>名称</td><td><q:TextBox ID="txtName" runat="server" /></td></tr>
<tr><td>关键字</td><td><q:TextBox ID="txtKeyWords" runat="server" /></td></tr>
<tr><td>系统参数</td><td><q:CheckBox ID="chkIsSysParam" runat="server" /></td></tr>
</table>
<q:Button ID="btnSubmit" runat="server" Text="保存" OnClick="btnSubmit_Click" />
</form>
</body>
</html>
