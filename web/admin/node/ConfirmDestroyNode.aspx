<%@ Page Language="C#" AutoEventWireup="true" Inherits="Qualatec.CMS.Web.Admin.ConfirmDestroyNode" %>
<%@ Register TagPrefix="q" Namespace="Qualatec.Base.Control" Assembly="Qualatec.Base.Control" %>
<html>
<head runat="server"><title>彻底删除结点</title><script src="../js/admin.js"></script>
<script>
function destroy() {
  var id = <%= Qualatec.Base.Common.RequestHelper.RequestInt("nodeid") %>, q = '';
  var c = ['delfile', 'delattr', 'delimg']; for (var i = 0; i < 3; i++) q += '&' + c[i] + '=' + (document.getElementById(c[i]).checked ? 1 : 0);
  get('Node_control.aspx?ac=' + (id > 0 ? 'ajax_destroy&nodeid=' + id : 'ajax_empty_recycle_bin') + q, function (t) {
    alert(JSON.parse(t).msg); top.frames['leftwin'].location.reload(); parent.location.href = 'Site_Recycle_Bin.aspx';
  });
}
</script></head>
<body>
<form id="form" runat="server">
<q:TextBox ID="content_num" runat="server" style="display:none" />
<p>将彻底删除结点及其内容，不能恢复。</p>
<label><input type="checkbox" id="delfile" <%= Qualatec.CMS.Config.SYSConfig.DefaultDelPage ? "checked=\"checked\"" : "" %> />删除静态文件</label>
<label><input type="checkbox" id="delattr" <%= Qualatec.CMS.Config.SYSConfig.DefaultDelAttr ? "checked=\"checked\"" : "" %> />删除附件</label>
<label><input type="checkbox" id="delimg" <%= Qualatec.CMS.Config.SYSConfig.DefaultDelImg ? "checked=\"checked\"" : "" %> />删除图片</label>
<p><input type="button" value="确定删除" onclick="destroy()" /></p>
</form>
</body>
</html>
