<%@ Page Language="C#" AutoEventWireup="true" Inherits="Qualatec.CMS.Web.UI.SwfUpload_Default" %>
<html>
<head runat="server"><title>上传图片</title></head>
<body>
<form method="post" enctype="multipart/form-data" action="SwfUpload_Upload.aspx" target="upframe">
<input type="file" name="Filedata" /><br />
宽 <input name="input_width" size="4" /> 高 <input name="input_height" size="4" /> <label><input type="checkbox" name="input_automini" value="true" />缩略图</label><br />
<label><input type="checkbox" name="chkPicWater" value="true" />水印</label>
<select name="chkPicWaterSelect"><option value="1">左上</option><option value="2">右上</option><option value="3">左下</option><option value="4" selected="selected">右下</option><option value="5">居中</option></select>
<input type="submit" value="上传" />
</form>
<iframe name="upframe" onload="var n=this.contentDocument.body.innerText;if(/^\d+$/.test(n))this.src='SwfUpload_Thumbnail.aspx?id='+n"></iframe>
</body>
</html>
