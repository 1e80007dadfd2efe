<%@ Page Language="C#" AutoEventWireup="true" Inherits="Qualatec.CMS.Web.Admin.admin_img_picker" %>
<script type="text/javascript">
function returnImg(f) { if (window.opener && opener.pickedFile) opener.pickedFile(f); document.getElementById('bar').innerHTML = f; }
function loadBarUnDisplay() { document.getElementById('bar').innerHTML = ''; }
</script>
<form method="post" enctype="multipart/form-data" target="upframe" action="admin_img_picker.aspx?ac=upload&nodeid=<%=m_intNodeId%>" onsubmit="document.getElementById('bar').innerHTML='...'">
图片 <input type="file" name="file" /> <input type="submit" value="上传" /> <span id="bar"></span>
</form>
<iframe name="upframe" style="display:none"></iframe>
