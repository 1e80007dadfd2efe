<%@ Page Language="C#" AutoEventWireup="true" Inherits="Qualatec.CMS.Web.Admin.Model_list" %>
<%@ Register TagPrefix="q" Namespace="Qualatec.Base.Control" Assembly="Qualatec.Base.Control" %>
<html>
<head runat="server"><title>内容模型</title></head>
<body>
<form id="form1" runat="server">
<p><%= m_strTitle %></p>
<p>模型名 <q:TextBox ID="txtName" runat="server" /> 表名 <q:TextBox ID="txtTableName" runat="server" /> <q:Button ID="btnSubmit" runat="server" Text="添加模型" OnClick="btnSubmit_Click" /></p>
<table border="1">
<tr><th>ID</th><th>模型名</th><th>表名</th><th>添加时间</th><th>操作</th></tr>
<q:Repeater ID="rptList" runat="server"><ItemTemplate>
<tr><td><%# Eval("ModelId") %></td><td><%# Eval("Name") %></td><td><%# Eval("TableName") %></td><td><%# Eval("AddTime") %></td>
<td><a href="Model_save.aspx?id=<%# Eval("ModelId") %>">字段管理</a>
<q:LinkButton ID="lbtnDelete" runat="server" CommandArgument='<%# Eval("ModelId") %>' OnClick="lbtnDelete_Click" OnClientClick="return confirm('确定删除吗？')">删除</q:LinkButton></td></tr>
</ItemTemplate></q:Repeater>
</table>
</form>
</body>
</html>
