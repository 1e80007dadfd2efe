<%@ Page Language="C#" AutoEventWireup="true" Inherits="Qualatec.CMS.Web.Admin.NodeContentSort_list" %>
<%@ Register TagPrefix="q" Namespace="Qualatec.Base.Control" Assembly="Qualatec.Base.Control" %>
<html>
<head id="Head1" runat="server"><title>信息分类</title><script src="../js/admin.js"></script></head>
<body>
<form id="form1" runat="server">
<p><%= m_strTitle %>：<%= m_strNodeName %></p>
名称 <q:TextBox ID="txtName" runat="server" /> Key <q:TextBox ID="txtKeyWord" runat="server" /> 描述 <q:TextBox ID="txtDescription" runat="server" />
<q:Button ID="btnSubmit" runat="server" Text="添加" OnClick="btnSubmit_Click" />
<table border="1">
<tr><th>ID</th><th>名称</th><th>Key</th><th>描述</th><th>操作</th></tr>
<q:Repeater ID="rptList" runat="server"><ItemTemplate>
<tr><td><%# Eval("NodeContentSortId") %></td><td><%# Eval("Name") %></td><td><%# Eval("KeyWord") %></td><td><%# Eval("Description") %></td>
<td><a href="javascript:show_dialog('NodeContentSort_save.aspx?id=<%# Eval("NodeContentSortId") %>',450,200,'修改')">修改</a>
<q:LinkButton ID="lbtnDelete" runat="server" CommandArgument='<%# Eval("NodeContentSortId") %>' OnClick="lbtnDelete_Click" OnClientClick="return confirm('确定删除吗？')">删除</q:LinkButton></td></tr>
</ItemTemplate></q:Repeater>
</table>
</form>
</body>
</html>
