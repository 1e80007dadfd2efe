<%@ Page Language="C#" AutoEventWireup="true" Inherits="Qualatec.CMS.Web.Admin.Plugin_save" %>
<%@ Register TagPrefix="q" Namespace="Qualatec.Base.Control" Assembly="Qualatec.Base.Control" %>
<html>
<head runat="server"><title>插件</title><script src="../js/admin.js"></script></head>
<body>
<form id="form1" runat="server">
<table>
<tr><td colspan="2"><%= m_Title %> | <a href="<%= m_strRefer %>">返回</a></td></tr>
<tr><td>插件名称</td><td><q:TextBox ID="txtPluginName" runat="server" /></td></tr>
<tr><td>关键字</td><td><q:TextBox ID="txtPluginKey" runat="server" Enabled="false" /><q:Literal ID="litPluginKey" runat="server" Visible="false" Text=" *" /></td></tr>
<tr><td>启用</td><td><q:RadioButtonList ID="rbtPluginEnable" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="true">启用</asp:ListItem><asp:ListItem Value="false">停用</asp:ListItem></q:RadioButtonList></td></tr>
</table>
<q:Button ID="btnSubmit" runat="server" Text="保存" OnClick="btnSubmit_Click" />
</form>
</body>
</html>
