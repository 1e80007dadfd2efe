<%@ Page Language="C#" AutoEventWireup="true" Inherits="Qualatec.CMS.Web.Admin.PublishFileFormat" %>
<html>
<head runat="server"><title>命名规则</title></head>
<body>
<form id="form1" runat="server">
<p>文件名规则: {timestamp} 创建时间(yyyyMMddHHmmss), {nodeid} 结点ID, {contentid} / {indexid} 内容ID, {page} 分页号。</p>
<p>目录规则: y, y-m, y-m-d, y/m, y/m/d, ymd, ym, ym/d, y/md (按创建日期, 如 2010-03-07: y/md 为 2010/0307); 其他值原样作目录名。</p>
</form>
</body>
</html>
