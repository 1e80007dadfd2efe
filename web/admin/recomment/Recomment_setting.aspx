<%@ Page Language="C#" AutoEventWireup="true" Inherits="Qualatec.CMS.Web.Admin.Recomment_setting" %>
<%@ Register TagPrefix="q" Namespace="Qualatec.Base.Control" Assembly="Qualatec.Base.Control" %>
<html>
<head runat="server"><title>评论设置</title></head>
<body>
<form id="form1" runat="server">
<h3><%=m_Title%></h3>
<table>
<tr><th>启用评论</th><td><q:RadioButtonList ID="rbtRecommentEnable" runat="server" RepeatDirection="Horizontal" Enabled="false"><asp:ListItem Value="true">是</asp:ListItem><asp:ListItem Value="false">否</asp:ListItem></q:RadioButtonList></td></tr>
<tr><th>需要审核</th><td><q:RadioButtonList ID="rbtRecommentEnableAudit" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="true">是</asp:ListItem><asp:ListItem Value="false">否</asp:ListItem></q:RadioButtonList></td></tr>
<tr><th>用户名长度</th><td><q:TextBox ID="txtRecommentUsernameLengt" runat="server" /></td></tr>
<tr><th>内容最小长度</th><td><q:TextBox ID="txtRecommentContentMinLength" runat="server" /></td></tr>
<tr><th>内容最大长度</th><td><q:TextBox ID="txtRecommentContentMaxLength" runat="server" /></td></tr>
<tr><th>启用字词替换</th><td><q:RadioButtonList ID="rbtRecommentEnableTextReplace" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="true">是</asp:ListItem><asp:ListItem Value="false">否</asp:ListItem></q:RadioButtonList></td></tr>
<tr><th>替换为</th><td><q:TextBox ID="txtRecommentTextReplace" runat="server" /></td></tr>
<tr><th>替换字词</th><td><q:TextBox ID="txtRecommentTextReplaceList" runat="server" TextMode="MultiLine" /></td></tr>
<tr><th>评论数地址</th><td><q:TextBox ID="txtRecommentGetCountUrl" runat="server" /></td></tr>
<tr><th>提交地址</th><td><q:TextBox ID="txtRecommentSubmitUrl" runat="server" /></td></tr>
<tr><th>列表地址</th><td><q:TextBox ID="txtRecommentListUrl" runat="server" /></td></tr>
<tr><th>验证码地址</th><td><q:TextBox ID="txtRecommentCheckCodeUrl" runat="server" /></td></tr>
<tr><th>标题字段名</th><td><q:TextBox ID="txtrecName" runat="server" /></td></tr>
<tr><th>内容字段名</th><td><q:TextBox ID="txtrecDetail" runat="server" /></td></tr>
<tr><th>内容ID字段名</th><td><q:TextBox ID="txtindexid" runat="server" /></td></tr>
<tr><th>验证码字段名</th><td><q:TextBox ID="txtrecvalidCode" runat="server" /></td></tr>
</table>
<q:Button ID="btnSubmit" runat="server" Text="保存" OnClick="btnSubmit_Click" />
</form>
</body>
</html>
