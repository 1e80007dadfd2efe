<%@ Page Language="C#" AutoEventWireup="true" Inherits="Qualatec.CMS.Web.Admin.UserBase_list" %>
<%@ Register TagPrefix="q" Namespace="Qualatec.Base.Control" Assembly="Qualatec.Base.Control" %>
<html>
<head runat="server"><title>管理员</title></head>
<body>
<form id="form1" runat="server">
<p>管理员 | <a href="UserBase_save.aspx">添加</a></p>
<table border="1">
<tr><th>ID</th><th>登录名</th><th>昵称</th><th>发布数</th><th>最后登录</th><th>操作</th></tr>
<q:Repeater ID="rptList" runat="server"><ItemTemplate>
<tr><td><%# Eval("UserBaseId") %></td><td><%# Eval("LogName") %></td><td><%# Eval("Name") %></td><td><%# Eval("PubCount") %></td><td><%# Eval("LastLogTime") %></td>
<td><a href="UserBase_save.aspx?id=<%# Eval("UserBaseId") %>">修改</a> <a href="UserBasePermission_save.aspx?id=<%# Eval("UserBaseId") %>">权限</a>
<q:LinkButton ID="lbtnDelete" runat="server" CommandArgument='<%# Eval("UserBaseId") %>' OnClick="lbtnDelete_Click" OnClientClick="return confirm('确定删除吗？')">删除</q:LinkButton></td></tr>
</ItemTemplate></q:Repeater>
</table>
</form>
</body>
</html>
