<%@ Page Language="C#" AutoEventWireup="true" Inherits="Qualatec.CMS.Admin.FileSelect" %>
<%@ Register TagPrefix="q" Namespace="Qualatec.Base.Control" Assembly="Qualatec.Base.Control" %>
<%@ Register TagPrefix="c" Namespace="Qualatec.CMS.Controls" Assembly="Qualatec.Base.Control" %>
<html>
<head runat="server"><title>模板文件</title>
<script type="text/javascript">
function el(id) { return document.getElementById(id); }
function work() { el('work').src = 'FileSelectWork.aspx?path=' + encodeURIComponent(el('ddlRoot').value) + '&selpath=' + encodeURIComponent(el('hidselpath').value); el('cur').innerHTML = el('hidselpath').value || '/'; }
function opendir(n) { el('hidselpath').value += '/' + n; work(); }
function updir() { var p = el('hidselpath').value; el('hidselpath').value = p.substring(0, p.lastIndexOf('/')); work(); }
function selectfile(type, n) { el('hideSelecttype').value = type; el('hideSelectName').value = n; el('hidselFileName').value = n; }
function editfile(n) { el('editor').src = 'FileControl.aspx?file=' + encodeURIComponent(('/' + el('ddlRoot').value + '/' + el('hidselpath').value + '/' + n).replace(/\/+/g, '/')); el('editor').style.display = ''; }
function close_dialog() { el('editor').style.display = 'none'; work(); }
</script></head>
<body onload="work()">
<form id="form1" runat="server">
<%=m_strRootTypeName%> <q:DropDownList ID="ddlRoot" runat="server" DataTextField="Key" DataValueField="Value" onchange="el('hidselpath').value='';work()" />
<c:HiddenField ID="hidroottype" runat="server" /><c:HiddenField ID="hidselpath" runat="server" /><c:HiddenField ID="hidselFileName" runat="server" />
<c:HiddenField ID="hideSelecttype" runat="server" /><c:HiddenField ID="hideSelectName" runat="server" />
<a href="javascript:updir()">上一级</a> <span id="cur"></span>
<q:LinkButton ID="btnDelFile" runat="server" Text="删除选中文件" OnClick="btnDelFile_Click" OnClientClick="return confirm('删除?')" />
<q:FileUpload ID="FileUpLoad" runat="server" /><q:Button ID="BtnUpload" runat="server" Text="上传" OnClick="BtnUpload_Click" /><br />
<iframe id="work" width="100%" height="300"></iframe>
<iframe id="editor" width="100%" height="420" style="display:none"></iframe>
</form>
</body>
</html>
