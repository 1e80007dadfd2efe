<%@ Page Language="C#" AutoEventWireup="true" Inherits="Qualatec.CMS.Web.Admin.FormInputValueType_list" %>
<%@ Register TagPrefix="q" Namespace="Qualatec.Base.Control" Assembly="Qualatec.Base.Control" %>
<html>
<head id="Head1" runat="server"><title>录入可选值</title><script src="../js/admin.js"></script>
<script>function v(id) { return document.getElementById(id).value; }</script></head>
<body>
<form id="form1" runat="server">
<p><%= m_strTitle %> <%= m_straddinfo %> | <a href="javascript:show_dialog('FormInputValueType_save.aspx',450,250,'添加类型')">添加类型</a> |
<a href="javascript:if(v('ddlFormInputValueType')>0)show_dialog('FormInputValueType_save.aspx?id='+v('ddlFormInputValueType'),450,250,'修改类型')">修改类型</a></p>
<p>类型 <q:DropDownList ID="ddlFormInputValueType" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlFormInputValueType_SelectedIndexChanged" />
上级 <q:DropDownList ID="ddlFormInputValue" runat="server" />
<q:Button ID="btnSubmit" runat="server" Text="添加可选值" OnClick="btnSubmit_Click" OnClientClick="if(v('ddlFormInputValueType')>0)show_dialog('FormInputValue_save.aspx?cid='+v('ddlFormInputValueType')+'&pid='+Math.max(0,v('ddlFormInputValue')),400,150,'添加可选值');return false;" /></p>
<table border="1">
<tr><th>ID</th><th>名称</th><th>排序</th><th>操作</th></tr>
<q:Repeater ID="rptList" runat="server"><ItemTemplate>
<tr><td><%# Eval("FormInputValueId") %></td><td><%# Eval("Name") %></td><td><%# Eval("DisplayOrder") %></td>
<td><a href="javascript:show_dialog('FormInputValue_save.aspx?cid=<%# Eval("FormInputValueTypeId") %>&id=<%# Eval("FormInputValueId") %>&pid=<%# Eval("ParentId") %>',400,150,'修改')">修改</a>
<a href="javascript:show_dialog('FormInputValue_save_sort.aspx?id=<%# Eval("FormInputValueId") %>',350,300,'排序')">排序</a>
<q:LinkButton ID="lbtnDelete" runat="server" CommandArgument='<%# Eval("FormInputValueId") %>' OnClick="lbtnDelete_Click" OnClientClick="return confirm('确定删除吗？')">删除</q:LinkButton></td></tr>
</ItemTemplate></q:Repeater>
</table>
</form>
</body>
</html>
