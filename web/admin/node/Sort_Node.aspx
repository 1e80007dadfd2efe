<%@ Page Language="C#" AutoEventWireup="true" Inherits="Qualatec.CMS.Web.Admin.Sort_Node" %>
<%@ Register TagPrefix="q" Namespace="Qualatec.Base.Control" Assembly="Qualatec.Base.Control" %>
<html>
<head runat="server"><title>结点排序</title><script src="../js/admin.js"></script></head>
<body>
<form id="form1" runat="server">
排序值：<q:TextBox ID="SortWeight" runat="server" />
<input type="button" value="保存" onclick="get('Node_control.aspx?ac=ajax_set_sortvalue&nodeid=<%= Qualatec.Base.Common.RequestHelper.RequestInt("nodeid") %>&sortval=' + document.getElementById('SortWeight').value, function (t) { alert(JSON.parse(t).msg); if (parent != window && parent.close_dialog) parent.close_dialog(); })" />
</form>
</body>
</html>
