<%@ Page Language="C#" AutoEventWireup="true" Inherits="Qualatec.CMS.Web.Admin.SelNodeTree" %>
<%@ Register TagPrefix="q" Namespace="Qualatec.Base.Control" Assembly="Qualatec.Base.Control" %>
<html>
<head runat="server"><title>选择结点</title>
<script>
var setid = '<%= Qualatec.Base.Common.RequestHelper.RequestString("setid").Replace("'", "") %>' || 'txtNodeids';
// sep: the list's separator; other than ',' it also closes the list (|1|2|, as WordReplace's Nodeids).
var sep = '<%= Qualatec.Base.Common.RequestHelper.RequestString("sep").Replace("'", "") %>' || ',';
function boxes() { return document.getElementsByName('nodeid'); }
window.onload = function () { var v = ',' + parent.document.getElementById(setid).value.split(sep).join(',') + ',', b = boxes(); for (var i = 0; i < b.length; i++) b[i].checked = v.indexOf(',' + b[i].value + ',') >= 0; };
function ok() { var r = [], b = boxes(); for (var i = 0; i < b.length; i++) if (b[i].checked) r.push(b[i].value); parent.document.getElementById(setid).value = sep == ',' || !r.length ? r.join(sep) : sep + r.join(sep) + sep; parent.close_dialog(); }
</script></head>
<body>
<form id="form1" runat="server">
<q:Repeater ID="rptList" runat="server"><ItemTemplate>
<div><%# new string('　', (int)Eval("Level")) %><label><input type="checkbox" name="nodeid" value="<%# Eval("NodeId") %>" /><%# Eval("Name") %></label></div>
</ItemTemplate></q:Repeater>
<input type="button" value="确定" onclick="ok()" />
</form>
</body>
</html>
