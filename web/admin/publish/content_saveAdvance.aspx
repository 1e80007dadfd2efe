<%@ Page Language="C#" AutoEventWireup="true" Inherits="Qualatec.CMS.Web.Admin.content_saveAdvance" %>
<%@ Register TagPrefix="q" Namespace="Qualatec.Base.Control" Assembly="Qualatec.Base.Control" %>
<html>
<head id="Head1" runat="server"><title>内容设置</title><script src="content.js"></script></head>
<body>
<form id="form1" runat="server">
<div id="topIt_panel" runat="server" visible="false">置顶权重 <q:TextBox ID="Weight" runat="server" Text="0" />
<input type="button" value="确定" onclick="ajax('ac=ajax_set_topvalue&id='+q('id')+'&topval='+el('Weight').value, back)" /></div>
<div id="pinkIt_panel" runat="server" visible="false">推荐权重 <q:TextBox ID="EliteWeight" runat="server" Text="0" />
<input type="button" value="确定" onclick="ajax('ac=ajax_set_elitevalue&id='+q('id')+'&eliteval='+el('EliteWeight').value, back)" /></div>
<div id="sortIt_panel" runat="server" visible="false">排序值 <q:TextBox ID="SortWeight" runat="server" Text="0" />
<input type="button" value="确定" onclick="ajax('ac=ajax_set_sortvalue&id='+q('id')+'&sortval='+el('SortWeight').value, back)" /></div>
</form>
</body>
</html>
