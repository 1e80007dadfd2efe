<%@ Page Language="C#" AutoEventWireup="true" Inherits="Qualatec.CMS.Web.Admin.UserBasePermission_save" %>
<%@ Register TagPrefix="q" Namespace="Qualatec.Base.Control" Assembly="Qualatec.Base.Control" %>
<html>
<head runat="server"><title>管理员权限</title><script src="../js/admin.js"></script></head>
<body>
<form id="form1" runat="server">
<table>
<tr><td colspan="2">管理员：<%= m_logName %> | <a href="UserBase_list.aspx">返回</a></td></tr>
<tr><td>系统管理</td><td><q:CheckBoxList ID="chkSysManageList" runat="server" RepeatColumns="4" /></td></tr>
<tr><td>插件</td><td><q:CheckBoxList ID="chkPluginList" runat="server" RepeatColumns="4" /></td></tr>
<tr><td>结点管理</td><td><q:CheckBoxList ID="chkNodeManageList" runat="server" RepeatColumns="4" /></td></tr>
<tr><td>可管理结点</td><td><q:TextBox ID="txtNodeids" runat="server" /> <a href="javascript:show_dialog('../node/SelNodeTree.aspx?setid=txtNodeids',300,250,'选择结点')">选择</a> (all 为全部)</td></tr>
</table>
<q:Button ID="btnSubmit" runat="server" Text="保存" OnClick="btnSubmit_Click" />
</form>
</body>
</html>
