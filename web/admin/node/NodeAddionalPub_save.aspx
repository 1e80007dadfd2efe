<%@ Page Language="C#" AutoEventWireup="true" Inherits="Qualatec.CMS.Web.Admin.NodeAddionalPub_save" %>
<%@ Register TagPrefix="q" Namespace="Qualatec.Base.Control" Assembly="Qualatec.Base.Control" %>
<%@ Register TagPrefix="c" Namespace="Qualatec.CMS.Controls" Assembly="Qualatec.Base.Control" %>
<html>
<head id="Head1" runat="server"><title>结点附加发布</title></head>
<body>
<form id="form1" runat="server">
<p><%= m_strTitle %>：<%= m_IsAdd ? "添加" : "修改" %> | <a href="NodeAddionalPub_list.aspx?nodeid=<%= m_intNodeId %>">返回列表</a></p>
<table>
<tr><td>发布名</td><td><q:TextBox ID="txtPubName" runat="server" /></td></tr>
<tr><td>发布文件名</td><td><q:TextBox ID="txtPageName" runat="server" /></td></tr>
<tr><td>套用模板</td><td><c:HiddenField ID="txtTemplateRoot" runat="server" Value="templates" /><q:TextBox ID="txtTemplate" runat="server" />(模板目录下)
<span id="span_edit_content" runat="server" visible="false">(修改后请重新发布)</span></td></tr>
<tr><td>自定义发布点</td><td><q:TextBox ID="txtSelfPSN" runat="server" /> URL <q:TextBox ID="txtSelfUrl" runat="server" /></td></tr>
<tr><td>说明</td><td><q:TextBox ID="txtIntro" runat="server" TextMode="MultiLine" /></td></tr>
</table>
<q:Button ID="btnSubmit" runat="server" Text="保存" OnClick="btnSubmit_Click" />
</form>
</body>
</html>
