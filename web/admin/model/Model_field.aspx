<%@ Page Language="C#" AutoEventWireup="true" Inherits="Qualatec.CMS.Web.Admin.Model_field" %>
<%@ Register TagPrefix="q" Namespace="Qualatec.Base.Control" Assembly="Qualatec.Base.Control" %>
<html>
<head id="Head1" runat="server"><title>模型字段</title><script src="../js/admin.js"></script></head>
<body>
<form id="form1" runat="server">
<table>
<tr><td colspan="2"><%= m_Title %> <%= m_IsAdd ? "添加字段" : "修改字段" %></td></tr>
<tr><td>标识</td><td><q:TextBox ID="txtName" runat="server" /></td></tr>
<tr><td>表字段名</td><td><q:TextBox ID="txtFieldName" runat="server" /></td></tr>
<tr><td>字段类型</td><td><q:DropDownList ID="ddlFieldTypeStr" runat="server" DataTextField="Key" DataValueField="Value" /></td></tr>
<tr><td>长度</td><td><q:TextBox ID="txtFieldLength" runat="server" /></td></tr>
<tr><td>默认值</td><td><q:TextBox ID="txtDefaultValue" runat="server" /></td></tr>
<tr><td>录入类型</td><td><q:DropDownList ID="ddlFormInputType" runat="server" DataTextField="Name" DataValueField="FormInputTypeId" /></td></tr>
<tr><td>录入限制</td><td><q:DropDownList ID="ddlFormInputLimitType" runat="server" DataTextField="Name" DataValueField="FormInputLimitTypeId" /></td></tr>
<tr><td>可选值</td><td><q:DropDownList ID="ddlFormInputValueType" runat="server" DataTextField="Name" DataValueField="FormInputValueTypeId" /></td></tr>
<tr><td>选择器</td><td><q:DropDownList ID="ddlFieldInputPicker" runat="server" /></td></tr>
<tr><td>选项</td><td><q:CheckBox ID="chkIsContribute" runat="server" Text="投稿" /><q:CheckBox ID="chkIsSearch" runat="server" Text="搜索" /><q:CheckBox ID="chkIsCollect" runat="server" Text="采集" /><q:CheckBox ID="chkIsEdit" runat="server" Text="可编辑" /></td></tr>
</table>
<q:Button ID="btnSubmit" runat="server" Text="保存" OnClick="btnSubmit_Click" />
</form>
</body>
</html>
