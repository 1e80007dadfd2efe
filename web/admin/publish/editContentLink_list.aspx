<%@ Page Language="C#" AutoEventWireup="true" Inherits="Qualatec.CMS.Web.Admin.editContentLink_list" %>
<%@ Register TagPrefix="q" Namespace="Qualatec.Base.Control" Assembly="Qualatec.Base.Control" %>
<%@ Register TagPrefix="uc" TagName="Pager" Src="~/admin/controls/UC_Pager.ascx" %>
<html>
<head id="Head1" runat="server"><title>选择内容</title><script src="content.js"></script></head>
<body>
<form id="form1" runat="server">
<h3><%=m_strNodeName%></h3>
日期 <q:TextBox ID="txtPubTime" runat="server" Width="90" /> 关键词 <q:TextBox ID="SearchKeywords" runat="server" Width="120" />
<input type="button" value="查询" onclick="location.href='editContentLink_list.aspx?nodeid=<%=m_intNodeId%>&Date='+el('txtPubTime').value+'&Keywords='+encodeURIComponent(el('SearchKeywords').value)" />
<table border="1" cellspacing="0">
<tr><q:Repeater ID="repTitleList" runat="server"><ItemTemplate><th><%# Eval("Name") %></th></ItemTemplate></q:Repeater></tr>
<q:Repeater ID="rptList" runat="server"><ItemTemplate>
<tr><%# BindContentTableData(Eval("ExtendTableName"), Eval("ExtendId"), Eval("ContentId"), Eval("PubStatus"), Eval("Type"), Eval("TopWeight"), Eval("EliteWeight")) %></tr>
</ItemTemplate></q:Repeater>
</table>
<uc:Pager ID="Pager" runat="server" />
</form>
</body>
</html>
