<%@ Page Language="C#" AutoEventWireup="true" Inherits="Qualatec.CMS.Web.Admin.FieldSetting" %>
<%@ Register TagPrefix="q" Namespace="Qualatec.Base.Control" Assembly="Qualatec.Base.Control" %>
<html>
<head id="Head1" runat="server"><title>附件删除设置</title><script src="../js/admin.js"></script></head>
<body>
<form id="form1" runat="server">
<table>
<tr><td colspan="2"><%= m_Title %>：删除信息时默认</td></tr>
<tr><td>删除静态页</td><td><q:RadioButtonList ID="rbtdefaultdelpage" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="1">是</asp:ListItem><asp:ListItem Value="0">否</asp:ListItem></q:RadioButtonList></td></tr>
<tr><td>删除图片</td><td><q:RadioButtonList ID="rbtdefaultdelimg" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="1">是</asp:ListItem><asp:ListItem Value="0">否</asp:ListItem></q:RadioButtonList></td></tr>
<tr><td>删除附件</td><td><q:RadioButtonList ID="rbtdefaultdelattr" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="1">是</asp:ListItem><asp:ListItem Value="0">否</asp:ListItem></q:RadioButtonList></td></tr>
</table>
<q:Button ID="btnSubmit" runat="server" Text="保存" OnClick="btnSubmit_Click" />
</form>
</body>
</html>
