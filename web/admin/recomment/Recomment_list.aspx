<%@ Page Language="C#" AutoEventWireup="true" Inherits="Qualatec.CMS.Web.Admin.Recomment_list" %>
<%@ Register TagPrefix="q" Namespace="Qualatec.Base.Control" Assembly="Qualatec.Base.Control" %>
<%@ Register TagPrefix="uc" TagName="Pager" Src="~/admin/controls/UC_Pager.ascx" %>
<html>
<head runat="server"><title>评论列表</title></head>
<body>
<form id="Form2" runat="server">
<h3><%=m_title%></h3> <a href="Recomment_setting.aspx">评论设置</a><br />
内容ID <q:TextBox ID="txtContentid" runat="server" Width="60" /> 时间 <q:TextBox ID="txtAddTimeBegin" runat="server" Width="90" /> - <q:TextBox ID="txtAddTimeEnd" runat="server" Width="90" />
<q:Button ID="btSearch" runat="server" Text="查询" OnClick="btSearch_Click" />
<table border="1" cellspacing="0">
<tr><th>ID</th><th>内容</th><th>名称</th><th>用户</th><th>IP</th><th>时间</th><th>已审核</th><th>操作</th></tr>
<q:Repeater ID="rptList" runat="server"><ItemTemplate>
<tr><td><%# Eval("RecomId") %></td><td><a href="<%# Eval("contentURL") %>" target="_blank"><%# Server.HtmlEncode(Convert.ToString(Eval("contentName"))) %></a></td>
<td><%# Server.HtmlEncode(Convert.ToString(Eval("recName"))) %></td><td><%# Server.HtmlEncode(Convert.ToString(Eval("UserName"))) %></td><td><%# Eval("IP") %></td><td><%# Eval("AddTime") %></td><td><%# Eval("IsAudit") %></td>
<td><a href="Recomment_save.aspx?id=<%# Eval("RecomId") %>">审核</a> <q:LinkButton ID="lbtnDelete" runat="server" Text="删除" CommandArgument='<%# Eval("RecomId") %>' OnClick="lbtnDelete_Click" OnClientClick="return confirm('删除?')" /></td></tr>
</ItemTemplate></q:Repeater>
</table>
<uc:Pager ID="Pager" runat="server" />
</form>
</body>
</html>
