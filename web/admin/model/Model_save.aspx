<%@ Page Language="C#" AutoEventWireup="true" Inherits="Qualatec.CMS.Web.Admin.Model_save" %>
<%@ Register TagPrefix="q" Namespace="Qualatec.Base.Control" Assembly="Qualatec.Base.Control" %>
<html>
<head id="Head1" runat="server"><title>模型</title><script src="../js/admin.js"></script></head>
<body>
<form id="form1" runat="server">
<p><%= m_strTitle %> | <a href="Model_field.aspx?cid=<%= m_id %>">添加字段</a> |
<a href="javascript:show_dialog('Model_field_sort.aspx?cid=<%= m_id %>',350,300,'字段排序')">字段排序</a> | <a href="Model_list.aspx">模型列表</a></p>
<p>模型名称 <q:TextBox ID="txtModelName" runat="server" /> <q:Button ID="btnSubmit" runat="server" Text="保存" OnClick="btnSubmit_Click" /></p>
<table border="1">
<tr><th>ID</th><th>标识</th><th>字段名</th><th>类型</th><th>标题</th><th>主字段</th><th>列表显示</th><th>搜索</th><th>投稿</th><th>采集</th><th>操作</th></tr>
<q:Repeater ID="rptList" runat="server" OnItemDataBound="rptList_ItemDataBound" OnItemCommand="rptList_ItemCommand"><ItemTemplate>
<tr><td><%# Eval("ModelFieldId") %></td><td><%# Eval("Name") %></td><td><%# Eval("FieldName") %></td><td><%# Eval("FieldTypeStr") %></td>
<td><q:Literal ID="ltTitle" runat="server" Visible="false" Text="标题" /><q:LinkButton ID="LbtTitle" runat="server" CommandName="Title" CommandArgument='<%# Eval("ModelFieldId") %>'>设为标题</q:LinkButton></td>
<td><q:Literal ID="ltMainField" runat="server" Visible="false" Text="主字段" /><q:LinkButton ID="LbtMainField" runat="server" CommandName="Field" CommandArgument='<%# Eval("ModelFieldId") %>'>设为主字段</q:LinkButton></td>
<td><q:CheckBox ID="chkFieldListDisplay" runat="server" Enabled="false" OnCheckedChanged="test_CheckedChanged" /><q:LinkButton ID="LbtFieldListDisplay" runat="server" CommandName="FieldListDisplay" CommandArgument='<%# Eval("ModelFieldId") %>'>切换</q:LinkButton></td>
<td><q:CheckBox ID="chkIsSearch" runat="server" Enabled="false" /><q:LinkButton ID="LbtIsSearch" runat="server" CommandName="IsSearch" CommandArgument='<%# Eval("ModelFieldId") %>'>切换</q:LinkButton></td>
<td><q:CheckBox ID="chkIsContribute" runat="server" Enabled="false" /><q:LinkButton ID="LbtIsContribute" runat="server" CommandName="IsContribute" CommandArgument='<%# Eval("ModelFieldId") %>'>切换</q:LinkButton></td>
<td><q:CheckBox ID="chkIsCollect" runat="server" Enabled="false" /><q:LinkButton ID="LbtIsCollect" runat="server" CommandName="IsCollect" CommandArgument='<%# Eval("ModelFieldId") %>'>切换</q:LinkButton></td>
<td><a href="Model_field.aspx?cid=<%# Eval("ModelId") %>&id=<%# Eval("ModelFieldId") %>">修改</a>
<q:LinkButton ID="lbtnDelete" runat="server" CommandArgument='<%# Eval("ModelFieldId") %>' OnClick="lbtnDelete_Click" OnClientClick="return confirm('确定删除吗？')">删除</q:LinkButton></td></tr>
</ItemTemplate></q:Repeater>
</table>
</form>
</body>
</html>
