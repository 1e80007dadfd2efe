<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" Inherits="Qualatec.CMS.Web.Admin.WordReplace_save" %>
<%@ Register TagPrefix="q" Namespace="Qualatec.Base.Control" Assembly="Qualatec.Base.Control" %>
<html>
<head id="Head1" runat="server"><title>文字替换</title><script src="../js/admin.js"></script></head>
<body>
<form id="form1" runat="server">
<table>
<tr><td colspan="2"><%= m_IsAdd ? "添加" : "修改" %> <%= m_Title %> | <a href="WordReplace_list.aspx">返回</a></td></tr>
<tr><td>名称</td><td><q:TextBox ID="txtName" runat="server" /></td></tr>
<tr><td>类型</td><td><q:RadioButtonList ID="rbtType" runat="server" DataTextField="Value" DataValueField="Key" RepeatDirection="Horizontal" /></td></tr>
<tr><td>待替换文字</td><td><q:TextBox ID="txtOldValue" runat="server" /></td></tr>
<tr><td>替换后的值</td><td><q:TextBox ID="txtNewValue" runat="server" /></td></tr>
<tr><td>结点</td><td><q:TextBox ID="txtNodeids" runat="server" /> <a href="javascript:show_dialog('../node/SelNodeTree.aspx?setid=txtNodeids&sep=|',300,250,'选择结点')">选择</a></td></tr>
</table>
<q:Button ID="btnSubmit" runat="server" Text="保存" OnClick="btnSubmit_Click" />
</form>
</body>
</html>
