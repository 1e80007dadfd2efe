<%@ Page Language="C#" AutoEventWireup="true" Inherits="Qualatec.CMS.Web.Admin.advertisement_list" %>
<%@ Register TagPrefix="q" Namespace="Qualatec.Base.Control" Assembly="Qualatec.Base.Control" %>
<%@ Register TagPrefix="uc" TagName="Pager" Src="~/admin/controls/UC_Pager.ascx" %>
<html>
<head id="Head1" runat="server"><title>广告列表</title></head>
<body>
<form id="Form2" runat="server">
<a href="advertisement_list.aspx">广告列表</a> | <a href="advertisement_save.aspx">添加广告</a> | <a href="advertisement_hits.aspx">点击统计</a> | <a href="advertisement_update.aspx">更新JS</a> | <a href="advertisement_setting.aspx">设置</a>
<h3><%=m_title%></h3>
名称 <q:TextBox ID="txtAdNaneLike" runat="server" /> <q:Button ID="btSearch" runat="server" Text="查询" OnClick="btSearch_Click" />
<table border="1" cellspacing="0">
<tr><th>ID</th><th>名称</th><th>文件名</th><th>有效</th><th>点击</th><th>到期</th><th>调用代码</th><th>操作</th></tr>
<q:Repeater ID="rptList" runat="server"><ItemTemplate>
<tr><td><%# Eval("AdID") %></td><td><%# Server.HtmlEncode(Convert.ToString(Eval("Name"))) %></td><td><%# Eval("PageName") %></td><td><%# Eval("IsValid") %></td><td><%# Eval("Hits") %></td><td><%# Eval("MaturityTime") %></td>
<td><input size="40" readonly="readonly" value="<%# Server.HtmlEncode(BindRefCode(Eval("AdID"), Eval("PageName"), Eval("ShowModel"))) %>" /></td>
<td><a href="advertisement_save.aspx?id=<%# Eval("AdID") %>">编辑</a> <a href="advertisement_hits.aspx?adid=<%# Eval("AdID") %>">统计</a> <q:LinkButton ID="lbtnDelete" runat="server" Text="删除" CommandArgument='<%# Eval("AdID") %>' OnClick="lbtnDelete_Click" OnClientClick="return confirm('删除?')" /></td></tr>
</ItemTemplate></q:Repeater>
</table>
<uc:Pager ID="Pager" runat="server" />
</form>
</body>
</html>
