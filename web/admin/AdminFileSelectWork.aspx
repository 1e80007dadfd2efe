<%@ Page Language="C#" AutoEventWireup="true" Inherits="Qualatec.CMS.Web.Admin.AdminFileSelectWork" %>
<html>
<head runat="server"><title></title>
<script type="text/javascript">
var sel, name;
function divClick(d, n) { if (sel) sel.style.background = ''; sel = d; name = n; d.style.background = '#cde'; }
function opendir(n) { parent.opendir(n); }
function filedblclick() { parent.document.getElementById('selectpath').value = parent.document.getElementById('hidselpath').value + '/' + name; }
</script></head>
<body>
<div id="filelist" runat="server"></div>
</body>
</html>
