<%@ Page Language="C#" AutoEventWireup="true" Inherits="Qualatec.CMS.Web.Admin.NodeAddionalPub_list" %>
<%@ Register TagPrefix="q" Namespace="Qualatec.Base.Control" Assembly="Qualatec.Base.Control" %>
<html>
<head id="Head1" runat="server"><title>结点附加发布</title></head>
<body>
<form id="form1" runat="server">
<p><%= m_strTitle %> | <a href="NodeAddionalPub_save.aspx?nodeid=<%= m_intNodeId %>">添加</a></p>
<table border="1">
<tr><th>ID</th><th>发布名</th><th>文件名</th><th>模板</th><th>URL</th><th>操作</th></tr>
<q:Repeater ID="rptList" runat="server"><ItemTemplate>
<tr><td><%# Eval("NodeAddionalPubId") %></td><td><%# Eval("PubName") %></td><td><%# Eval("PageName") %></td><td><%# Eval("Template") %></td><td><%# Eval("Url") %></td>
<td><a href="NodeAddionalPub_save.aspx?id=<%# Eval("NodeAddionalPubId") %>">修改</a> <a href="../publish/admin_publish.aspx?ac=refreshextra&NodeAddionalPubId=<%# Eval("NodeAddionalPubId") %>">发布</a>
<q:LinkButton ID="lbtnDelete" runat="server" CommandArgument='<%# Eval("NodeAddionalPubId") %>' OnClick="lbtnDelete_Click" OnClientClick="return confirm('确定删除吗？')">删除</q:LinkButton></td></tr>
</ItemTemplate></q:Repeater>
</table>
</form>
</body>
</html>
