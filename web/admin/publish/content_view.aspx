<%@ Page Language="C#" AutoEventWireup="true" Inherits="Qualatec.CMS.Web.Admin.content_view" %>
<html>
<head runat="server"><title>查看内容</title><script src="content.js"></script></head>
<body>
<form id="form1" runat="server">
<%=strHtml%>
<a href="javascript:doing('edit','<%=m_intId%>')">编辑</a> <a href="javascript:history.back()">返回</a>
</form>
</body>
</html>
