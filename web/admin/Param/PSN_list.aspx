<%@ Page Language="C#" AutoEventWireup="true" Inherits="Qualatec.CMS.Web.Admin.PSN_list" %>
<%@ Register TagPrefix="q" Namespace="Qualatec.Base.Control" Assembly="Qualatec.Base.Control" %>
<html>
<head runat="server"><title>发布点</title></head>
<body>
<form id="form1" runat="server">
<p>发布点(PSN) | <a href="PSN_save.aspx">添加</a> | 站点类型 <q:DropDownList ID="ddlType" runat="server" DataTextField="Value" DataValueField="Key" /></p>
<table border="1">
<tr><th>ID</th><th>名称</th><th>类型</th><th>URL</th><th>目录</th><th>操作</th></tr>
<q:Repeater ID="rptList" runat="server"><ItemTemplate>
<tr><td><%# Eval("psnid") %></td><td><%# Eval("Name") %></td><td><%# Eval("Type") %></td><td><%# Eval("Url") %></td><td><%# Eval("Root") %></td>
<td><a href="PSN_save.aspx?id=<%# Eval("psnid") %>">修改</a>
<q:LinkButton ID="lbtnDelete" runat="server" CommandArgument='<%# Eval("psnid") %>' OnClick="lbtnDelete_Click" OnClientClick="return confirm('确定删除吗？')">删除</q:LinkButton></td></tr>
</ItemTemplate></q:Repeater>
</table>
</form>
</body>
</html>
