<%@ Page Language="C#" AutoEventWireup="true" Inherits="Qualatec.CMS.Web.Admin.ConfirmDestroyContent" %>
<html>
<head id="Head1" runat="server"><title>彻底删除</title><script src="content.js"></script></head>
<body>
<form id="form" runat="server">
<label><input type="checkbox" id="delattr" <%= Qualatec.CMS.Config.SYSConfig.DefaultDelAttr ? "checked=\"checked\"" : "" %> />同时删除附件</label>
<label><input type="checkbox" id="delimg" <%= Qualatec.CMS.Config.SYSConfig.DefaultDelImg ? "checked=\"checked\"" : "" %> />同时删除图片</label>
<input type="button" value="确定" onclick="ajax((q('id') ? 'ac=ajax_delete_destroy&id=' + q('id') : 'ac=ajax_empty_recycle&nodeid=' + q('nodeid')) + '&delattr=' + (el('delattr').checked ? 1 : 0) + '&delimg=' + (el('delimg').checked ? 1 : 0), back)" />
<input type="button" value="取消" onclick="history.back()" />
</form>
</body>
</html>
