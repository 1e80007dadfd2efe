<%@ Page Language="C#" AutoEventWireup="true" Inherits="Qualatec.CMS.Admin.AdminSelect" %>
<%@ Register TagPrefix="q" Namespace="Qualatec.Base.Control" Assembly="Qualatec.Base.Control" %>
<%@ Register TagPrefix="c" Namespace="Qualatec.CMS.Controls" Assembly="Qualatec.Base.Control" %>
<html>
<head runat="server"><title>选择目录</title>
<script type="text/javascript">
function el(id) { return document.getElementById(id); }
function root() { var v = el('ddlRoot').value, i = v.indexOf('|'); return i < 0 ? v : v.substring(i + 1); }
function work() { el('work').src = 'AdminFileSelectWork.aspx?extname=' + encodeURIComponent(el('hidextname').value) + '&path=' + encodeURIComponent(root() + '/' + el('hidselpath').value); el('selectpath').value = el('hidselpath').value || '/'; }
function opendir(n) { el('hidselpath').value += '/' + n; work(); }
function updir() { var p = el('hidselpath').value; el('hidselpath').value = p.substring(0, p.lastIndexOf('/')); work(); }
function choose() {
  var v = el('ddlRoot').value, i = v.indexOf('|'), id = el('hidsetid').value, p = el('selectpath').value.replace(/^\/$/, ''), w = parent, f;
  if (i >= 0) { if (f = w.document.getElementById(id + 'PSN')) f.value = '{PSN:' + v.substring(0, i) + '}' + p; if (f = w.document.getElementById(id + 'PSNURL')) f.value = '{PSN-URL:' + v.substring(0, i) + '}' + p; }
  else if (f = w.document.getElementById(id)) f.value = (root() + '/' + p).replace(/\/+/g, '/');
  if (w.close_dialog) w.close_dialog();
}
</script></head>
<body onload="el('hidsetid').value='<%=HttpUtility.JavaScriptStringEncode(m_strSetId)%>';el('hidextname').value=decodeURIComponent((location.search.match(/extname=([^&]*)/)||[0,''])[1]);work()">
<form id="form1" runat="server">
<div id="filepanel" runat="server" visible="false">
<%=m_strRootTypeName%> <q:DropDownList ID="ddlRoot" runat="server" DataTextField="Key" DataValueField="Value" onchange="el('hidselpath').value='';work()" />
<c:HiddenField ID="hidroottype" runat="server" /><c:HiddenField ID="hidsetid" runat="server" /><c:HiddenField ID="hidselpath" runat="server" /><c:HiddenField ID="hidextname" runat="server" />
<a href="javascript:updir()">上一级</a> <q:TextBox ID="selectpath" runat="server" /> <input type="button" value="确定" onclick="choose()" /><br />
<iframe id="work" width="100%" height="160"></iframe>
</div>
</form>
</body>
</html>
