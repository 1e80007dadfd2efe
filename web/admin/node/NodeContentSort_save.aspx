<%@ Page Language="C#" AutoEventWireup="true" Inherits="Qualatec.CMS.Web.Admin.NodeContentSort_save" %>
<%@ Register TagPrefix="q" Namespace="Qualatec.Base.Control" Assembly="Qualatec.Base.Control" %>
<html>
<head id="Head1" runat="server"><title>信息分类</title></head>
<body>
<form id="form1" runat="server">
<p><%= m_strNodeName %>：<%= m_IsAdd ? "添加" : "修改" %></p>
<table>
<tr><td>名称</td><td><q:TextBox ID="txtName" runat="server" /></td></tr>
<tr><td>Key</td><td><q:TextBox ID="txtKeyWord" runat="server" /></td></tr>
<tr><td>描述</td><td><q:TextBox ID="txtDescription" runat="server" /></td></tr>
</table>
<q:Button ID="btnSubmit" runat="server" Text="保存" OnClick="btnSubmit_Click" />
</form>
</body>
</html>
