<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" Inherits="Qualatec.CMS.Web.Admin.Recomment_save" %>
<%@ Register TagPrefix="q" Namespace="Qualatec.Base.Control" Assembly="Qualatec.Base.Control" %>
<html>
<head runat="server"><title>审核评论</title></head>
<body>
<form id="form1" runat="server">
<h3><%=m_Title%></h3>
标题 <q:TextBox ID="txtName" runat="server" /><br />
内容 <q:TextBox ID="txtDetail" runat="server" TextMode="MultiLine" Rows="6" Columns="60" /><br />
<q:Button ID="btnSubmit" runat="server" Text="通过" OnClick="btnSubmit_Click" /> <q:Button ID="btnNotOK" runat="server" Text="不通过" OnClick="btnNotOK_Click" />
</form>
</body>
</html>
