<%@ Page Language="C#" AutoEventWireup="true" Inherits="Qualatec.CMS.Web.Admin.CacheSetting" %>
<%@ Register TagPrefix="q" Namespace="Qualatec.Base.Control" Assembly="Qualatec.Base.Control" %>
<html>
<head id="Head1" runat="server"><title>缓存设置</title><script src="../js/admin.js"></script></head>
<body>
<form id="form1" runat="server">
<table>
<tr><td colspan="2"><%= m_Title %></td></tr>
<tr><td>启用缓存</td><td><q:RadioButtonList ID="rbtCacheEnable" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="true">开启</asp:ListItem><asp:ListItem Value="false">关闭</asp:ListItem></q:RadioButtonList></td></tr>
<tr><td>清除缓存</td><td><q:CheckBoxList ID="chkClearCacheList" runat="server" RepeatDirection="Horizontal" /> <q:Button ID="btnClearAll" runat="server" Text="清除全部缓存" OnClick="btnClearAll_Click" /></td></tr>
</table>
<q:Button ID="btnSubmit" runat="server" Text="保存" OnClick="btnSubmit_Click" />
</form>
</body>
</html>
