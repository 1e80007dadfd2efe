<%@ Page Language="C#" AutoEventWireup="true" Inherits="Qualatec.CMS.Web.Admin.PSN_save" %>
<%@ Register TagPrefix="q" Namespace="Qualatec.Base.Control" Assembly="Qualatec.Base.Control" %>
<%@ Register TagPrefix="c" Namespace="Qualatec.CMS.Controls" Assembly="Qualatec.Base.Control" %>
<html>
<head id="Head1" runat="server"><title>发布点</title><script src="../js/admin.js"></script></head>
<body>
<form id="form1" runat="server">
<table>
<tr><td colspan="2"><%= m_IsAdd ? "添加发布点" : "修改发布点" %> <%= m_Title %> | <a href="PSN_list.aspx">返回</a></td></tr>
<tr><td>站点名称</td><td><q:TextBox ID="txtName" runat="server" /></td></tr>
<tr><td>站点类型</td><td><q:DropDownList ID="ddlType" runat="server" DataTextField="Value" DataValueField="Key" /></td></tr>
<tr><td>时区</td><td><q:DropDownList ID="ddlTime" runat="server" DataTextField="Name" DataValueField="TimeZoneId" /></td></tr>
<tr><td>目录</td><td><q:TextBox ID="txtRoot" runat="server" /></td></tr>
<tr><td>域名</td><td><q:TextBox ID="txtUrl" runat="server" /><c:HiddenField ID="hidURL" runat="server" /></td></tr>
<tr><td>描述</td><td><q:TextBox ID="txtDescription" runat="server" /></td></tr>
<tr><td>XML</td><td><q:TextBox ID="txtXML" runat="server" TextMode="MultiLine" /></td></tr>
</table>
<q:Button ID="btnSubmit" runat="server" Text="保存" OnClick="btnSubmit_Click" />
</form>
</body>
</html>
