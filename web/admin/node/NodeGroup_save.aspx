<%@ Page Language="C#" AutoEventWireup="true" Inherits="Qualatec.CMS.Web.Admin.NodeGroup_save" %>
<%@ Register TagPrefix="q" Namespace="Qualatec.Base.Control" Assembly="Qualatec.Base.Control" %>
<html>
<head id="Head1" runat="server"><title>结点分组</title><script src="../js/admin.js"></script></head>
<body>
<form id="Form1" runat="server">
<table>
<tr><td>分组名</td><td><q:TextBox ID="txtName" runat="server" /></td></tr>
<tr><td>结点</td><td><q:TextBox ID="txtNodeids" runat="server" /> <a href="javascript:show_dialog('SelNodeTree.aspx?setid=txtNodeids',300,250,'选择结点')">选择</a></td></tr>
</table>
<q:Button ID="btnSubmit" runat="server" Text="保存" OnClick="btnSubmit_Click" />
</form>
</body>
</html>
