<%@ Page Language="C#" AutoEventWireup="true" Inherits="Qualatec.CMS.Web.Admin.syserrorlog" %>
<%@ Register TagPrefix="q" Namespace="Qualatec.Base.Control" Assembly="Qualatec.Base.Control" %>
<%@ Register TagPrefix="uc" TagName="PagePost" Src="~/admin/controls/UC_Page_Post.ascx" %>
<html>
<head runat="server"><title>系统错误日志</title></head>
<body>
<form id="form1" runat="server">
时间 <q:TextBox ID="txtBeginTime" runat="server" Width="90" /> - <q:TextBox ID="txtEndTime" runat="server" Width="90" />
<q:Button ID="btSearch" runat="server" Text="查询" OnClick="btSearch_Click" />
<table border="1" cellspacing="0">
<tr><th></th><th>ID</th><th>时间</th><th>用户</th><th>类型</th><th>内容</th></tr>
<q:Repeater ID="rptList" runat="server"><ItemTemplate>
<tr><td><input type="checkbox" name="delid" value="<%# Eval("LogId") %>" /></td><td><%# Eval("LogId") %></td><td><%# Eval("AddTime") %></td><td><%# Eval("AddUserId") %></td><td><%# Eval("Type") %></td><td><pre><%# Server.HtmlEncode(Convert.ToString(Eval("Detail"))) %></pre></td></tr>
</ItemTemplate></q:Repeater>
</table>
<q:Button ID="btSubmit" runat="server" Text="删除选中" OnClick="btSubmit_Click" />
<uc:PagePost ID="Pager" runat="server" />
</form>
</body>
</html>
