<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" Inherits="Qualatec.CMS.Admin.FileControl" %>
<%@ Register TagPrefix="q" Namespace="Qualatec.Base.Control" Assembly="Qualatec.Base.Control" %>
<html>
<head runat="server"><title>编辑模板</title>
<script type="text/javascript">
function IniteditArea() { document.getElementById('ContentValue').focus(); }
</script></head>
<body>
<form id="form1" runat="server">
<%=m_strRoot%> (<%=m_strsyntax%>)<br />
<q:TextBox ID="ContentValue" runat="server" TextMode="MultiLine" Rows="20" Width="98%" /><br />
<q:Button ID="btnSave" runat="server" Text="保存" OnClick="btnSave_Click" />
<input type="button" value="关闭" onclick="parent.close_dialog()" />
</form>
</body>
</html>
