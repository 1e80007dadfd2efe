<%@ Page Language="C#" AutoEventWireup="true" Inherits="Qualatec.CMS.Web.Admin.ContentClick_list" %>
<%@ Register TagPrefix="q" Namespace="Qualatec.Base.Control" Assembly="Qualatec.Base.Control" %>
<%@ Register TagPrefix="uc" TagName="Pager" Src="~/admin/controls/UC_Pager.ascx" %>
<html>
<head runat="server"><title>点击统计</title></head>
<body>
<form id="Form2" runat="server">
<h3><%=m_title%></h3>
关键词 <q:TextBox ID="txtKeyWords" runat="server" Width="120" /> <q:LinkButton ID="lbtToday" runat="server" Text="今天" OnClick="btSearch_Click" />
时间 <q:TextBox ID="txtStartTime" runat="server" Width="90" /> - <q:TextBox ID="txtEndTime" runat="server" Width="90" />
推荐 <q:TextBox ID="txtEliteWeight" runat="server" Width="40" /> 置顶 <q:TextBox ID="txtTopWeight" runat="server" Width="40" />
用户 <q:DropDownList ID="ddlAddUser" runat="server" /> <q:Button ID="btSearch" runat="server" Text="查询" OnClick="btSearch_Click" /><br />
排序 <q:DropDownList ID="ddlSort" runat="server"><asp:ListItem Value="TableGroup.ClickCount DESC">点击数</asp:ListItem><asp:ListItem Value="BaseInfo.ContentId DESC">内容ID</asp:ListItem><asp:ListItem Value="BaseInfo.PubTime DESC">发布时间</asp:ListItem></q:DropDownList>
<q:Button ID="btnSort" runat="server" Text="排序" OnClick="btSearch_Click" />
每页 <q:TextBox ID="txtPageSize" runat="server" Width="40" Text="20" /> <q:Button ID="btnShow" runat="server" Text="显示" OnClick="btSearch_Click" />
<uc:Pager ID="PagerGet1" runat="server" Visible="false" />
<table border="1" cellspacing="0">
<tr><th>ID</th><th>标题</th><th>结点</th><th>点击数</th><th>发布时间</th></tr>
<q:Repeater ID="rptList" runat="server"><ItemTemplate>
<tr><td><%# Eval("ContentId") %></td><td><a href="<%# Eval("Url") %>" target="_blank"><%# Server.HtmlEncode(Convert.ToString(Eval("ContentName"))) %></a></td><td><%# Eval("NodeName") %></td><td><%# Eval("ClickCount") %></td><td><%# Eval("PubTime") %></td></tr>
</ItemTemplate></q:Repeater>
</table>
<uc:Pager ID="Pager" runat="server" />
</form>
</body>
</html>
