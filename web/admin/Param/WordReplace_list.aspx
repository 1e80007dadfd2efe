<%@ Page Language="C#" AutoEventWireup="true" Inherits="Qualatec.CMS.Web.Admin.WordReplace_list" %>
<%@ Register TagPrefix="q" Namespace="Qualatec.Base.Control" Assembly="Qualatec.Base.Control" %>
<%@ Register TagPrefix="uc" TagName="UC_Page_Post" Src="../controls/UC_Page_Post.ascx" %>
<html>
<head id="Head1" runat="server"><title>文字替换</title></head>
<body>
<form id="form1" runat="server">
<p><%= m_strTitle %> | <a href="WordReplace_save.aspx?cid=<%= m_cid %>">添加</a></p>
<table border="1">
<tr><th></th><th>ID</th><th>名称</th><th>原文字</th><th>替换为</th><th>类型</th><th>操作</th></tr>
<q:Repeater ID="rptList" runat="server"><ItemTemplate>
<tr><td><input type="checkbox" name="delid" value="<%# Eval("WordReplaceId") %>" /></td><td><%# Eval("WordReplaceId") %></td><td><%# Eval("WordReplaceName") %></td><td><%# Eval("OldValue") %></td><td><%# Eval("NewValue") %></td><td><%# Eval("Type") %></td>
<td><a href="WordReplace_save.aspx?id=<%# Eval("WordReplaceId") %>">修改</a>
<q:LinkButton ID="lbtnDelete" runat="server" CommandArgument='<%# Eval("WordReplaceId") %>' OnClick="lbtnDelete_Click" OnClientClick="return confirm('确定删除吗？')">删除</q:LinkButton></td></tr>
</ItemTemplate></q:Repeater>
</table>
<q:Button ID="btnSubmit" runat="server" Text="删除选中" OnClick="btnSubmit_Click" OnClientClick="return confirm('确定删除选中的信息吗？')" />
<uc:UC_Page_Post ID="UC_Pager" runat="server" OnPageChanged="PageChanged" />
</form>
</body>
</html>
