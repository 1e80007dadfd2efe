<%@ Page Language="C#" AutoEventWireup="true" Inherits="Qualatec.CMS.Web.Admin.advertisement_hits" %>
<%@ Register TagPrefix="q" Namespace="Qualatec.Base.Control" Assembly="Qualatec.Base.Control" %>
<%@ Register TagPrefix="uc" TagName="Pager" Src="~/admin/controls/UC_Pager.ascx" %>
<html>
<head id="Head1" runat="server"><title>广告点击统计</title></head>
<body>
<form id="Form2" runat="server">
<a href="advertisement_list.aspx">广告列表</a> | <a href="advertisement_save.aspx">添加广告</a> | <a href="advertisement_hits.aspx">点击统计</a> | <a href="advertisement_update.aspx">更新JS</a> | <a href="advertisement_setting.aspx">设置</a>
<h3><%=m_title%></h3>
广告ID <q:TextBox ID="adid" runat="server" Width="60" /> 时间 <q:TextBox ID="txtAddTimeBegin" runat="server" Width="90" /> - <q:TextBox ID="txtAddTimeEnd" runat="server" Width="90" /> IP <q:TextBox ID="txtIP" runat="server" Width="110" />
<q:Button ID="btSearch" runat="server" Text="查询" OnClick="btSearch_Click" />
<table border="1" cellspacing="0">
<tr><th>ID</th><th>广告ID</th><th>IP</th><th>时间</th></tr>
<q:Repeater ID="rptList" runat="server"><ItemTemplate>
<tr><td><%# Eval("HID") %></td><td><%# Eval("AdID") %></td><td><%# Eval("ip") %></td><td><%# Eval("AddTime") %></td></tr>
</ItemTemplate></q:Repeater>
</table>
<uc:Pager ID="Pager" runat="server" />
</form>
</body>
</html>
