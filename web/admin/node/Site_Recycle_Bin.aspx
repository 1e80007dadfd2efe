<%@ Page Language="C#" AutoEventWireup="true" Inherits="Qualatec.CMS.Web.Admin.Site_Recycle_Bin" %>
<html>
<head id="Head1" runat="server"><title>结点回收站</title><script src="../js/admin.js"></script>
<script>
function setTargetNodeID(pid) {
  get('Node_control.aspx?ac=ajax_restore&nodeid=' + pid + '&restorenodeid=<%= m_intNodeId %>', function (t) {
    alert(JSON.parse(t).msg); close_dialog(); top.frames['leftwin'].location.reload();
  });
}
</script></head>
<body>
<form id="form1" runat="server">
<% if (m_intNodeId > 0) { %>
<p>回收站中的结点：<%= Server.HtmlEncode(oNodeInfo.Name ?? "") %> (ID <%= m_intNodeId %>)</p>
<p><a href="javascript:show_dialog('../LeftTree.aspx?menu=tree_panel&view=node_select&movenodeid=<%= m_intNodeId %>',300,300,'恢复到')">恢复</a> |
<a href="javascript:show_dialog('ConfirmDestroyNode.aspx?nodeid=<%= m_intNodeId %>',400,200,'彻底删除')">彻底删除</a></p>
<% } %>
<p><a href="javascript:show_dialog('ConfirmDestroyNode.aspx',400,200,'清空回收站')">清空回收站</a></p>
</form>
</body>
</html>
