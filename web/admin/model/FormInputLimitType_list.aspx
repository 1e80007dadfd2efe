<%@ Page Language="C#" AutoEventWireup="true" Inherits="Qualatec.CMS.Web.Admin.FormInputLimitType_list" %>
<%@ Register TagPrefix="q" Namespace="Qualatec.Base.Control" Assembly="Qualatec.Base.Control" %>
<html>
<head id="Head1" runat="server"><title>录入限制</title><script src="../js/admin.js"></script></head>
<body>
<form id="form1" runat="server">
<p>录入限制</p>
<p>名称 <q:TextBox ID="txtName" runat="server" /> Key <q:TextBox ID="txtKeyWord" runat="server" /> 正则 <q:TextBox ID="txtRegStr" runat="server" /> <q:Button ID="btnSubmit" runat="server" Text="添加" OnClick="btnSubmit_Click" /></p>
<table border="1">
<tr><th>ID</th><th>名称</th><th>Key</th><th>正则</th><th>操作</th></tr>
<q:Repeater ID="rptList" runat="server"><ItemTemplate>
<tr><td><%# Eval("FormInputLimitTypeId") %></td><td><%# Eval("Name") %></td><td><%# Eval("KeyWord") %></td><td><%# Eval("RegStr") %></td>
<td><a href="javascript:show_dialog('FormInputLimitType_save.aspx?id=<%# Eval("FormInputLimitTypeId") %>',450,220,'修改')">修改</a>
<q:LinkButton ID="lbtnDelete" runat="server" CommandArgument='<%# Eval("FormInputLimitTypeId") %>' OnClick="lbtnDelete_Click" OnClientClick="return confirm('确定删除吗？')">删除</q:LinkButton></td></tr>
</ItemTemplate></q:Repeater>
</table>
</form>
</body>
</html>
