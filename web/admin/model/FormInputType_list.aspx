<%@ Page Language="C#" AutoEventWireup="true" Inherits="Qualatec.CMS.Web.Admin.FormInputType_list" %>
<%@ Register TagPrefix="q" Namespace="Qualatec.Base.Control" Assembly="Qualatec.Base.Control" %>
<html>
<head runat="server"><title>录入类型</title><script src="../js/admin.js"></script></head>
<body>
<form id="form1" runat="server">
<p>录入类型</p>
<p>名称 <q:TextBox ID="txtName" runat="server" /> FORM元素名 <q:TextBox ID="txtFormItem" runat="server" /> 描述 <q:TextBox ID="txtDescription" runat="server" /> <q:Button ID="btnSubmit" runat="server" Text="添加" OnClick="btnSubmit_Click" /></p>
<table border="1">
<tr><th>ID</th><th>名称</th><th>FORM元素</th><th>描述</th><th>操作</th></tr>
<q:Repeater ID="rptList" runat="server"><ItemTemplate>
<tr><td><%# Eval("FormInputTypeId") %></td><td><%# Eval("Name") %></td><td><%# Eval("FormItem") %></td><td><%# Eval("Description") %></td>
<td><a href="javascript:show_dialog('FormInputType_save.aspx?id=<%# Eval("FormInputTypeId") %>',450,220,'修改')">修改</a>
<q:LinkButton ID="lbtnDelete" runat="server" CommandArgument='<%# Eval("FormInputTypeId") %>' OnClick="lbtnDelete_Click" OnClientClick="return confirm('确定删除吗？')">删除</q:LinkButton></td></tr>
</ItemTemplate></q:Repeater>
</table>
</form>
</body>
</html>
