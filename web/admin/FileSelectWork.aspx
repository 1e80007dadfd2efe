<%@ Page Language="C#" AutoEventWireup="true" Inherits="Qualatec.CMS.Web.Admin.FileSelectWork" %>
<html>
<head runat="server"><title></title>
<script type="text/javascript">
var sel;
function TaggleCSS(d, type, n) { if (sel) sel.style.background = ''; sel = d; d.style.background = '#cde'; parent.selectfile(type, n); }
function opendir(n) { parent.opendir(n); }
function filedblclick(n) { parent.editfile(n); }
</script></head>
<body>
<div id="filelist" runat="server"></div>
</body>
</html>
