<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" Inherits="Qualatec.CMS.Web.Admin.advertisement_save" %>
<%@ Register TagPrefix="q" Namespace="Qualatec.Base.Control" Assembly="Qualatec.Base.Control" %>
<html>
<head id="Head1" runat="server"><title>广告信息保存</title></head>
<body>
<form id="form1" runat="server">
<a href="advertisement_list.aspx">广告列表</a> | <a href="advertisement_save.aspx">添加广告</a> | <a href="advertisement_hits.aspx">点击统计</a> | <a href="advertisement_update.aspx">更新JS</a> | <a href="advertisement_setting.aspx">设置</a>
<h3><%=m_Title%></h3>
<table>
<tr><th>名称</th><td><q:TextBox ID="txtName" runat="server" /></td></tr>
<tr><th>内容(HTML)</th><td><q:TextBox ID="txtDetail" runat="server" TextMode="MultiLine" Rows="8" Columns="60" /></td></tr>
<tr><th>转向地址</th><td><q:TextBox ID="txtRedirect" runat="server" /></td></tr>
<tr id="trHits" runat="server" visible="false"><th>点击数</th><td><q:TextBox ID="txtHits" runat="server" ReadOnly="true" /></td></tr>
<tr><th>生成文件名</th><td><q:TextBox ID="txtPageName" runat="server" /></td></tr>
<tr><th>显示方式</th><td><q:RadioButtonList ID="rbtShowModel" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="0">静态JS</asp:ListItem><asp:ListItem Value="1">动态</asp:ListItem></q:RadioButtonList></td></tr>
<tr><th>到期时间</th><td><q:TextBox ID="txtMaturityTime" runat="server" Width="90" /> <q:DropDownList ID="ddlHour" runat="server" />:<q:DropDownList ID="ddlMinute" runat="server" />:<q:DropDownList ID="ddlSecond" runat="server" /></td></tr>
<tr><th>有效</th><td><q:RadioButtonList ID="rbtIsValid" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="1" Selected="True">是</asp:ListItem><asp:ListItem Value="0">否</asp:ListItem></q:RadioButtonList></td></tr>
</table>
<q:Button ID="btnSubmit" runat="server" Text="保存" OnClick="btnSubmit_Click" />
</form>
</body>
</html>
