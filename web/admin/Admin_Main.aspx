<%@ Page Language="C#" AutoEventWireup="true" Inherits="Qualatec.CMS.Web.Admin.Admin_Main" %>
<%@ Register TagPrefix="uc" TagName="UC_AdminFoot" Src="controls/UC_AdminFoot.ascx" %>
<html>
<head runat="server"><title>管理首页</title></head>
<body>
<form id="form1" runat="server">
<p>欢迎使用内容管理后台。</p>
<p>结点：<select id="nodeid"><%= strOptions %></select>
<input type="button" value="内容列表" onclick="location.href='publish/content_list.aspx?nodeid='+document.getElementById('nodeid').value" />
<input type="button" value="添加内容" onclick="location.href='publish/content_save.aspx?nodeid='+document.getElementById('nodeid').value" /></p>
</form>
<uc:UC_AdminFoot ID="UC_AdminFoot1" runat="server" />
</body>
</html>
