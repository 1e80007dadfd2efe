<%@ Page Language="C#" AutoEventWireup="true" Inherits="Qualatec.CMS.Web.Admin.UserSelf_save" %>
<%@ Register TagPrefix="q" Namespace="Qualatec.Base.Control" Assembly="Qualatec.Base.Control" %>
<html>
<head runat="server"><title>个人信息</title><script src="../js/admin.js"></script></head>
<body>
<form id="form1" runat="server">
<table>
<tr><td colspan="2"><%= m_title %>个人信息</td></tr>
<tr><td>登录名</td><td><q:TextBox ID="txtLogName" runat="server" Enabled="false" /></td></tr>
<tr><td>用户昵称</td><td><q:TextBox ID="txtName" runat="server" Enabled="false" /></td></tr>
<tr><td>性别</td><td><q:RadioButtonList ID="rbtSex" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="true" Selected="True">男</asp:ListItem><asp:ListItem Value="false">女</asp:ListItem></q:RadioButtonList></td></tr>
<tr><td>密码</td><td><q:TextBox ID="txtPWD1" runat="server" TextMode="Password" /></td></tr>
<tr><td>确认密码</td><td><q:TextBox ID="txtPWD2" runat="server" TextMode="Password" /></td></tr>
<tr><td colspan="2"><%= strpwdInfo %></td></tr>
</table>
<q:Button ID="btnSubmit" runat="server" Text="保存" OnClick="btnSubmit_Click" OnClientClick="if(document.getElementById('txtPWD1').value!=document.getElementById('txtPWD2').value){alert('两次输入的密码不一致');return false;}" />
</form>
</body>
</html>
