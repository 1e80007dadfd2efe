<%@ Page Language="C#" AutoEventWireup="true" Inherits="Qualatec.CMS.Web.Admin.advertisement_setting" %>
<%@ Register TagPrefix="q" Namespace="Qualatec.Base.Control" Assembly="Qualatec.Base.Control" %>
<html>
<head id="Head1" runat="server"><title>广告设置</title></head>
<body>
<form id="form1" runat="server">
<a href="advertisement_list.aspx">广告列表</a> | <a href="advertisement_save.aspx">添加广告</a> | <a href="advertisement_hits.aspx">点击统计</a> | <a href="advertisement_update.aspx">更新JS</a> | <a href="advertisement_setting.aspx">设置</a>
<h3><%=m_Title%></h3>
<table>
<tr><th>启用广告</th><td><q:RadioButtonList ID="rbtAdvertisementEnable" runat="server" RepeatDirection="Horizontal" Enabled="false"><asp:ListItem Value="true">是</asp:ListItem><asp:ListItem Value="false">否</asp:ListItem></q:RadioButtonList></td></tr>
<tr><th>动态访问地址</th><td><q:TextBox ID="txtAdvertisementDynamicAccessUrl" runat="server" /></td></tr>
<tr><th>JS文件目录</th><td><q:TextBox ID="txtAdvertisementRoot" runat="server" /></td></tr>
<tr><th>过期删除</th><td><q:RadioButtonList ID="rbtAdvertisementDel" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="true">是</asp:ListItem><asp:ListItem Value="false">否</asp:ListItem></q:RadioButtonList></td></tr>
<tr><th>默认显示方式</th><td><q:RadioButtonList ID="rbtAdvertisementTypeDefault" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="0">静态JS</asp:ListItem><asp:ListItem Value="1">动态</asp:ListItem></q:RadioButtonList></td></tr>
<tr><th>上传发布点</th><td><q:TextBox ID="txtAdvertisementUpLoadRootPSN" runat="server" /></td></tr>
<tr><th>上传URL</th><td><q:TextBox ID="txtAdvertisementUpLoadRootUrl" runat="server" /></td></tr>
<tr><th>点击转向地址</th><td><q:TextBox ID="txtAdvertisementSkipURL" runat="server" /></td></tr>
</table>
<q:Button ID="btnSubmit" runat="server" Text="保存" OnClick="btnSubmit_Click" />
</form>
</body>
</html>
