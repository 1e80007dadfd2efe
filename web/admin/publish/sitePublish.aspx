<%@ Page Language="C#" AutoEventWireup="true" Inherits="Qualatec.CMS.Web.Admin.admin_sitePublish" %>
<%@ Register TagPrefix="q" Namespace="Qualatec.Base.Control" Assembly="Qualatec.Base.Control" %>
<html>
<head runat="server"><title>整站发布</title>
<script type="text/javascript">
function get(u, f) { var x = new XMLHttpRequest(); x.open('GET', u + '&r=' + Math.random()); x.onload = function () { f(JSON.parse(x.responseText)); }; x.send(); }
</script></head>
<body>
<form id="form" runat="server">
<select id="ac"><option value="allnodepub">发布整站(未发布内容)</option><option value="allnoderefresh">更新整站</option></select>
<label><input type="checkbox" id="refresh_index" checked="checked" />结点页</label> <label><input type="checkbox" id="refresh_content" checked="checked" />内容</label> <label><input type="checkbox" id="refresh_extra" />额外页</label>
每次 <q:TextBox ID="content_num" runat="server" Text="2" Width="30" /> <input type="button" value="开始" onclick="start()" />
<div id="msg"></div>
</form>
<script type="text/javascript">
function start() {
  var v = function (id) { return document.getElementById(id).checked ? 1 : 0; }, msg = document.getElementById('msg');
  get('admin_taskanalysis.aspx?ac=' + document.getElementById('ac').value + '&onceOper=' + document.getElementById('content_num').value + '&refresh_index=' + v('refresh_index') + '&refresh_content=' + v('refresh_content') + '&refresh_extra=' + v('refresh_extra'), function (r) {
    var jobs = [], k, it, c, i;
    for (k in r.items) {
      it = r.items[k]; c = it.contents ? String(it.contents).split(',') : [];
      if (r.indexbln == 1) jobs.push('ac=node&nodeid=' + it.indexs + '&index=1&countNum=' + r.listpagecount);
      if (r.extrabln == 1 && it.extras) jobs.push('ac=Extra&Extras=' + it.extras + '&index=1&countNum=1');
      for (i = 0; i < c.length; i += r.onceoper) jobs.push('ac=content&contentid=' + c.slice(i, i + r.onceoper).join(','));
    }
    (function next() {
      var j = jobs.shift();
      if (!j) { msg.innerHTML += '完成'; return; }
      get('taskexec.aspx?' + j, function (p) { msg.innerHTML += j + ' : ' + p.result + '<br />'; next(); });
    })();
  });
}
</script>
</body>
</html>
