<%@ Page Language="C#" AutoEventWireup="true" Inherits="Qualatec.CMS.Web.ExtraBus.Page_InstalBase" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>安装检查</title></head>
<body>
<% bool binError = false; %>
<ul>
<%= IISSystemBINCheck(ref binError) %>
<li>bin: <%= binError ? "缺少文件" : "完整" %></li>
<li>/ : <%= SystemFolderCheck("/") ? "可写" : "不可写" %></li>
<li>/App_Data : <%= SystemFolderCheck("/App_Data") ? "可写" : "不可写" %></li>
<li>/templates : <%= SystemFolderCheck("/templates") ? "可写" : "不可写" %></li>
<li>临时目录 : <%= TempTest() ? "可写" : "不可写" %></li>
</ul>
</body>
</html>
