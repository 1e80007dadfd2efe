<%@ Page Language="C#" AutoEventWireup="true" Inherits="Qualatec.CMS.Web.Admin.Plugin_list" %>
<%@ Register TagPrefix="q" Namespace="Qualatec.Base.Control" Assembly="Qualatec.Base.Control" %>
<html>
<head runat="server"><title>插件管理</title></head>
<body>
<form id="Form2" runat="server">
<p><%= m_title %></p>
<table border="1">
<tr><th>关键字</th><th>名称</th><th>启用</th><th>操作</th></tr>
<q:Repeater ID="rptList" runat="server"><ItemTemplate>
<tr><td><%# Eval("PluginKey") %></td><td><%# Eval("PluginName") %></td><td><%# Eval("PluginEnable") %></td>
<td><a href="Plugin_save.aspx?PluginKey=<%# Eval("PluginKey") %>">修改</a></td></tr>
</ItemTemplate></q:Repeater>
</table>
</form>
</body>
</html>
