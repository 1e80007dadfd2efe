<%@ Page Language="C#" AutoEventWireup="true" Inherits="Qualatec.CMS.Web.Admin.admin_editContentLink" %>
<html>
<head id="Head1" runat="server"><title>内容链接</title></head>
<body>
<form id="form1" runat="server">
结点 <select id="nodeid" onchange="document.getElementById('list').src='editContentLink_list.aspx?nodeid='+this.value"><%=strOptions%></select>
<input type="button" value="完成" onclick="window.close()" /><br />
<iframe id="list" src="editContentLink_list.aspx?nodeid=<%=m_intNId%>" width="100%" height="420"></iframe>
</form>
</body>
</html>
