<%@ Page Language="C#" AutoEventWireup="true" Inherits="Qualatec.CMS.Web.Admin.Param_manage" %>
<%@ Register TagPrefix="q" Namespace="Qualatec.Base.Control" Assembly="Qualatec.Base.Control" %>
<html>
<head runat="server"><title>参数管理</title><script src="../js/admin.js"></script></head>
<body>
<form id="Form1" runat="server">
<p><%= m_linkStr %></p>
<p>添加类型：名称 <q:TextBox ID="txtTypeName" runat="server" /> 关键字 <q:TextBox ID="txtTypeKeyWords" runat="server" /> <q:Button ID="btnpithyType" runat="server" Text="添加类型" OnClick="btnpithyType_Click" /></p>
<p>添加参数：名称 <q:TextBox ID="txtVarName" runat="server" /> 关键字 <q:TextBox ID="txtVarKey" runat="server" /> 值 <q:TextBox ID="txtVarValue" runat="server" /> 类型 <q:DropDownList ID="ddlType" runat="server" />
<q:RadioButtonList ID="rbtValType" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow" /> <q:Button ID="btnpithyParam" runat="server" Text="添加参数" OnClick="btnpithyParam_Click" /></p>
<p>类型名称 <q:TextBox ID="txtName" runat="server" /></p>
<table border="1">
<q:Literal ID="ltFormItem" runat="server" Text='<tr><td>{0}</td><td>{1}</td><td>{2}</td><td>{3}</td></tr>' />
</table>
<q:Button ID="btnSubmit" runat="server" Text="保存" OnClick="btnSubmit_Click" />
</form>
</body>
</html>
