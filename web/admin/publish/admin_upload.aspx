<%@ Page Language="C#" AutoEventWireup="true" Inherits="Qualatec.CMS.Web.Admin.admin_upload" %>
<form id="form1" runat="server">
<a href="admin_upload.aspx?type=img_picker&nodeid=<%=m_intNodeId%>">上传图片</a> | <a href="admin_upload.aspx?type=attach&nodeid=<%=m_intNodeId%>">上传附件</a>
</form>
