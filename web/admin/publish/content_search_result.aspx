<%@ Page Language="C#" AutoEventWireup="true" Inherits="Qualatec.CMS.Web.Admin.content_search_result" %>
<%@ Register TagPrefix="q" Namespace="Qualatec.Base.Control" Assembly="Qualatec.Base.Control" %>
<%@ Register TagPrefix="uc" TagName="Pager" Src="~/admin/controls/UC_Pager.ascx" %>
<html>
<head id="Head1" runat="server"><title>内容查询</title><script src="content.js"></script></head>
<body>
<form id="form1" runat="server">
<h3><%=m_strNodeName%></h3>
<q:DropDownList ID="ddlPublishStatus" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlPublishStatus_SelectedIndexChanged" />
日期 <q:TextBox ID="txtPubTime" runat="server" Width="90" /> 关键词 <q:TextBox ID="SearchKeywords" runat="server" Width="120" />
<input type="button" value="查询" onclick="location.href='content_search_result.aspx?nodeid=<%=m_intNodeId%>&state='+el('ddlPublishStatus').value+'&Date='+el('txtPubTime').value+'&Keywords='+encodeURIComponent(el('SearchKeywords').value)" />
<table border="1" cellspacing="0">
<tr><th></th><q:Repeater ID="repTitleList" runat="server"><ItemTemplate><th><%# Eval("Name") %></th></ItemTemplate></q:Repeater><th>状态</th></tr>
<q:Repeater ID="rptList" runat="server"><ItemTemplate>
<tr><td><input type="checkbox" name="ids" value="<%# Eval("ContentId") %>" /></td><%# BindContentTableData(Eval("ExtendTableName"), Eval("ExtendId"), Eval("ContentId"), Eval("PubStatus"), Eval("Type"), Eval("TopWeight"), Eval("EliteWeight")) %><td><%# Eval("PubStatus") %></td></tr>
</ItemTemplate></q:Repeater>
</table>
选中: <input type="button" value="发布" onclick="doing('publish')" />
定时发布 <q:TextBox ID="txtDate" runat="server" Width="90" /><q:DropDownList ID="ddlHour" runat="server" />:<q:DropDownList ID="ddlMinute" runat="server" />:<q:DropDownList ID="ddlSecond" runat="server" /> <input type="button" value="设定" onclick="doing('plan')" />
<uc:Pager ID="Pager" runat="server" />
</form>
</body>
</html>
