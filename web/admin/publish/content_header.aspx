<%@ Page Language="C#" AutoEventWireup="true" Inherits="Qualatec.CMS.Web.Admin.content_header" %>
<html>
<head id="Head1" runat="server"><title>内容</title></head>
<body>
<form id="form1" runat="server">
<b><%=m_strNodeName%></b>
<a href="content_list.aspx?nodeid=<%=m_intNId%>">内容列表</a> | <a href="content_save.aspx?nodeid=<%=m_intNId%>">添加内容</a> |
<a href="content_search_result.aspx?nodeid=<%=m_intNId%>">查询</a> | <a href="recycle_bin.aspx?nodeid=<%=m_intNId%>">回收站</a> |
<a href="admin_publish_list.aspx?nodeid=<%=m_intNId%>">发布</a>
</form>
</body>
</html>
