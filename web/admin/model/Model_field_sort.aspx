<%@ Page Language="C#" AutoEventWireup="true" Inherits="Qualatec.CMS.Web.Admin.Model_field_sort" %>
<%@ Register TagPrefix="q" Namespace="Qualatec.Base.Control" Assembly="Qualatec.Base.Control" %>
<html>
<head id="Head1" runat="server"><title>字段排序</title></head>
<body>
<form id="form1" runat="server">
<p><%= m_Title %></p>
<q:ListBox ID="lbfiled" runat="server" Rows="10" />
<q:Button ID="btnup" runat="server" Text="上移" OnClick="btnup_Click" />
<q:Button ID="btndown" runat="server" Text="下移" OnClick="btndown_Click" />
<q:Button ID="btnSubmit" runat="server" Text="完成" OnClick="btnSubmit_Click" />
<q:Button ID="btnConcel" runat="server" Text="取消" OnClientClick="parent.close_dialog();return false;" />
</form>
</body>
</html>
