<%@ Page Language="C#" AutoEventWireup="true" Inherits="Qualatec.CMS.Web.Admin.content_list" %>
<%@ Register TagPrefix="q" Namespace="Qualatec.Base.Control" Assembly="Qualatec.Base.Control" %>
<%@ Register TagPrefix="uc" TagName="Pager" Src="~/admin/controls/UC_Pager.ascx" %>
<html>
<head id="Head1" runat="server"><title>内容列表</title><script src="content.js"></script></head>
<body>
<form id="form1" runat="server">
<h3><%=m_strNodeName%> <a href="content_save.aspx?nodeid=<%=m_intNodeId%>">添加内容</a> <a href="recycle_bin.aspx?nodeid=<%=m_intNodeId%>">回收站</a></h3>
<asp:DropDownList ID="ddlPublishStatus" runat="server" />
日期 <q:TextBox ID="txtPubTime" runat="server" Width="90" /> 关键词 <input id="SearchKeywords" runat="server" type="text" />
<input type="button" value="查询" onclick="location.href='content_list.aspx?nodeid=<%=m_intNodeId%>&state='+el('ddlPublishStatus').value+'&Date='+el('txtPubTime').value+'&Keywords='+encodeURIComponent(el('SearchKeywords').value)" />
<table border="1" cellspacing="0">
<tr><th></th><th>ID</th><q:Repeater ID="repTitleList" runat="server"><ItemTemplate><th><%# Eval("Name") %></th></ItemTemplate></q:Repeater><th>状态</th><th>操作</th></tr>
<q:Repeater ID="rptList" runat="server" OnItemDataBound="rptList_ItemDataBound"><ItemTemplate>
<tr><td><input type="checkbox" name="ids" value="<%# Eval("ContentId") %>" /></td><td><%# Eval("ContentId") %></td>
<asp:Repeater ID="rptFieldList" runat="server"><ItemTemplate><td><%# Server.HtmlEncode(Convert.ToString(dataRowView[(string)Eval("FieldName")])) %></td></ItemTemplate></asp:Repeater>
<td><%# Eval("PubStatus") %></td>
<td><a href="javascript:doing('edit','<%# Eval("ContentId") %>')">编辑</a> <a href="javascript:doing('view','<%# Eval("ContentId") %>')">查看</a> <a href="javascript:doing('links','<%# Eval("ContentId") %>')">链接</a> <a href="javascript:doing('del','<%# Eval("ContentId") %>')">删除</a></td></tr>
</ItemTemplate></q:Repeater>
</table>
选中: <input type="button" value="发布" onclick="doing('publish')" /> <input type="button" value="取消发布" onclick="doing('concelpub')" /> <input type="button" value="删除" onclick="doing('del')" />
<input type="button" value="置顶" onclick="doing('topIt')" /> <input type="button" value="推荐" onclick="doing('pinkIt')" /> <input type="button" value="排序" onclick="doing('sortIt')" />
<input type="button" value="移动" onclick="doing('cut')" /> <input type="button" value="复制" onclick="doing('copy')" /> <input type="button" value="链接" onclick="doing('link')" /> <input type="button" value="索引链接" onclick="doing('indexlink')" /><br />
定时发布 <q:TextBox ID="txtDate" runat="server" Width="90" /><q:DropDownList ID="ddlHour" runat="server" />:<q:DropDownList ID="ddlMinute" runat="server" />:<q:DropDownList ID="ddlSecond" runat="server" /> <input type="button" value="设定" onclick="doing('plan')" />
<uc:Pager ID="Pager" runat="server" />
</form>
</body>
</html>
