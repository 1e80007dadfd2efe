<%@ Page Language="C#" AutoEventWireup="true" Inherits="Qualatec.CMS.Web.Admin.Admin_Index" %>
<%@ Register TagPrefix="q" Namespace="Qualatec.Base.Control" Assembly="Qualatec.Base.Control" %>
<html>
<head id="Head1" runat="server"><title>管理后台</title>
<style>#menu ul{padding-left:14px} #ctx{position:absolute;display:none;background:#fff;border:1px solid #888;padding:4px} #ctx a{display:block}</style>
<script src="js/admin.js"></script>
<script>
var ctx = 'system';
function fileTree(el, name, param) {
  get('GetFileTree.aspx?name=' + name + (param || ''), function (t) {
    var d = document.createElement('div'); d.innerHTML = t;
    var u = d.getElementsByTagName('ul')[0]; if (u) { u.style.display = ''; el.appendChild(u); }
  });
}
function menu(name, left) { ctx = name; var m = document.getElementById('menu'); m.innerHTML = ''; fileTree(m, name); if (left) frames['leftwin'].location.href = left; }
function node_del(id) {
  if (confirm('确定删除该结点吗？')) get('node/Node_control.aspx?ac=ajax_del&id=' + id, function (t) { alert(JSON.parse(t).msg); menu(ctx); frames['leftwin'].location.reload(); });
}
document.onclick = function (e) {
  document.getElementById('ctx').style.display = 'none';
  var a = e.target; if (a.tagName != 'A' || !a.closest('#menu')) return true;
  var li = a.parentNode;
  if (a.getAttribute('postname') && /directory/.test(li.className)) {
    var u = li.getElementsByTagName('ul')[0];
    if (u) u.style.display = u.style.display == 'none' ? '' : 'none'; else fileTree(li, a.getAttribute('postname'), a.getAttribute('param'));
  }
  if (a.getAttribute('href')) frames[a.target == 'leftwin' ? 'leftwin' : 'mainwin'].location.href = a.getAttribute('href');
  return false;
};
document.oncontextmenu = function (e) {
  var a = e.target; if (a.tagName != 'A' || a.getAttribute('menu') != 'true') return true;
  get('GetContextMenu.aspx?name=' + ctx, function (t) {
    var c = document.getElementById('ctx');
    c.innerHTML = t.replace(/\{nodeid\}/g, a.getAttribute('nodeid') || '0').replace(/\{param\}/g, a.getAttribute('param') || '');
    c.style.left = e.pageX + 'px'; c.style.top = e.pageY + 'px'; c.style.display = 'block';
  });
  return false;
};
</script>
</head>
<body onload="menu('system')">
<div>
<a href="javascript:menu('system','LeftTree.aspx?menu=setting_panel')">系统</a> |
<a href="javascript:menu('node','LeftTree.aspx?menu=tree_panel&view=site')">结点</a> |
<a href="javascript:menu('publish','LeftTree.aspx?menu=tree_panel&view=publish')">发布</a> |
<a href="javascript:menu('model')">模型</a> |
<q:Literal ID="ltPlugin" runat="server" Text='<a href="LeftTree.aspx?menu={0}" target="leftwin">{1}</a> | ' />
<a href="Admin_Main.aspx" target="mainwin">首页</a> | <a href="logout.aspx">退出</a>
</div>
<table style="width:100%;height:92%"><tr>
<td style="width:220px;vertical-align:top"><div id="menu"></div>
<iframe name="leftwin" src="LeftTree.aspx?menu=tree_panel&view=site" style="width:100%;height:55%;border:0"></iframe></td>
<td style="vertical-align:top"><iframe name="mainwin" src="Admin_Main.aspx" style="width:100%;height:100%;border:0"></iframe></td>
</tr></table>
<div id="ctx"></div>
</body>
</html>
