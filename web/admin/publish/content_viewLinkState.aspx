<%@ Page Language="C#" AutoEventWireup="true" Inherits="Qualatec.CMS.Web.Admin.content_viewLinkState" %>
<html>
<head runat="server"><title>链接状态</title><script src="content.js"></script></head>
<body>
<form id="form1" runat="server">
<p>当前: <%=strCurrentLinkType%></p>
<p>实链接: <%=strLink1%></p>
<p>虚链接:<br /><%=strLink0%></p>
<p>索引链接:<br /><%=strLink2%></p>
</form>
</body>
</html>
