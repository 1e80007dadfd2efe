<%@ Page Language="C#" AutoEventWireup="true" Inherits="Qualatec.CMS.Web.Admin.recycle_bin" %>
<%@ Register TagPrefix="q" Namespace="Qualatec.Base.Control" Assembly="Qualatec.Base.Control" %>
<%@ Register TagPrefix="uc" TagName="PagePost" Src="~/admin/controls/UC_Page_Post.ascx" %>
<html>
<head runat="server"><title>回收站</title><script src="content.js"></script></head>
<body>
<form id="form1" runat="server">
<table border="1" cellspacing="0">
<tr><th></th><th>ID</th><th>标题</th><th>更新时间</th><th>操作</th></tr>
<q:Repeater ID="rptrecyclelist" runat="server"><ItemTemplate>
<tr><td><input type="checkbox" name="ids" value="<%# Eval("ContentId") %>" /></td><td><%# Eval("ContentId") %></td><td><%# Server.HtmlEncode(Convert.ToString(Eval("Name"))) %></td><td><%# Eval("UpdateTime") %></td>
<td><a href="javascript:doing('restore','<%# Eval("ContentId") %>')">还原</a> <a href="javascript:doing('destroy','<%# Eval("ContentId") %>')">彻底删除</a></td></tr>
</ItemTemplate></q:Repeater>
</table>
选中: <input type="button" value="还原" onclick="doing('restore')" /> <input type="button" value="彻底删除" onclick="doing('destroy')" />
<q:Button ID="Button1" runat="server" Text="清空回收站" OnClientClick="doing('empty');return false;" /><q:TextBox ID="TextBox1" runat="server" Visible="false" />
<uc:PagePost ID="Pager1" runat="server" OnPageChanged="PageChanged" />
</form>
</body>
</html>
