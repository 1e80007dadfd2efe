<%@ Page Language="C#" AutoEventWireup="true" Inherits="Qualatec.CMS.Web.Admin.Param_list" %>
<%@ Register TagPrefix="q" Namespace="Qualatec.Base.Control" Assembly="Qualatec.Base.Control" %>
<html>
<head runat="server"><title>参数列表</title></head>
<body>
<form id="form1" runat="server">
<p><%= m_strTitle %> | <a href="Param_save.aspx?cid=<%= GetRequestViewState("cid") %>">添加参数</a> | <a href="Param_manage.aspx?cid=<%= GetRequestViewState("cid") %>">批量修改</a></p>
<table border="1">
<tr><th></th><th>名称</th><th>Key</th><th>值</th><th>操作</th></tr>
<q:Repeater ID="rptList" runat="server"><ItemTemplate>
<tr><td><%# Convert.ToString(Eval("VarDelType")).Trim().ToLower() == "false" ? "" : "<input type=\"checkbox\" name=\"delid\" value=\"" + Eval("VarKey") + "\" />" %></td><td><%# Eval("VarName") %></td><td><%# Eval("VarKey") %></td><td><%# Eval("VarValue") %></td>
<td><a href="Param_save.aspx?cid=<%# GetRequestViewState("cid") %>&VarKey=<%# Eval("VarKey") %>">修改</a>
<q:LinkButton ID="lbtnDelete" runat="server" Visible='<%# Convert.ToString(Eval("VarDelType")).Trim().ToLower() != "false" %>' CommandArgument='<%# Eval("VarKey") %>' OnClick="lbtnDelete_Click" OnClientClick="return confirm('确定删除吗？')">删除</q:LinkButton></td></tr>
</ItemTemplate></q:Repeater>
</table>
<q:Button ID="btnSubmit" runat="server" Text="删除选中" OnClick="btnSubmit_Click" OnClientClick="return confirm('确定删除选中的参数吗？')" />
</form>
</body>
</html>
