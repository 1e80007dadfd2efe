<%@ Page Language="C#" AutoEventWireup="true" Inherits="Qualatec.CMS.Web.Admin.Param_save" %>
<%@ Register TagPrefix="q" Namespace="Qualatec.Base.Control" Assembly="Qualatec.Base.Control" %>
<html>
<head runat="server"><title>参数</title><script src="../js/admin.js"></script></head>
<body>
<form id="form1" runat="server">
<table>
<tr><td colspan="2"><%= m_Title %>：<%= m_IsAdd ? "添加参数" : "修改参数" %> | <a href="<%= m_strRefer %>">返回</a></td></tr>
<tr><td>参数名</td><td><q:TextBox ID="txtVarName" runat="server" /></td></tr>
<tr><td>关键字</td><td><q:TextBox ID="txtVarKey" runat="server" /></td></tr>
<tr><td>参数值</td><td><q:TextBox ID="txtVarValue" runat="server" TextMode="MultiLine" /></td></tr>
<tr><td>输入类型</td><td><q:RadioButtonList ID="rbtValType" runat="server" RepeatDirection="Horizontal" /></td></tr>
<tr><td>可删除</td><td><q:RadioButtonList ID="rbtDelType" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="true" Selected="True">是</asp:ListItem><asp:ListItem Value="false">否</asp:ListItem></q:RadioButtonList></td></tr>
</table>
<q:Button ID="btnSubmit" runat="server" Text="保存" OnClick="btnSubmit_Click" />
</form>
</body>
</html>
