<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" Inherits="Qualatec.CMS.Web.Admin.content_save" %>
<%@ Register TagPrefix="q" Namespace="Qualatec.Base.Control" Assembly="Qualatec.Base.Control" %>
<%@ Register TagPrefix="c" Namespace="Qualatec.CMS.Controls" Assembly="Qualatec.Base.Control" %>
<html>
<head id="Head1" runat="server"><title>编辑内容</title><script src="content.js"></script></head>
<body>
<form id="form1" runat="server">
<div id="edit_panel" runat="server" visible="false">
<h3><%=m_strNodeName%></h3>
<table>
<q:Repeater ID="rptFormList" runat="server"><ItemTemplate>
<tr><th><%# Eval("Name") %></th><td><%# BindFormElement(Eval("TableName"), Eval("FieldName"), Eval("FieldTypeStr"), Eval("DefaultValue"), Eval("FieldLength"), Eval("FormInputTypeId"), Eval("FormInputLimitTypeId"), Eval("FormInputValueTypeId"), Eval("Name"), Eval("FieldInputPicker")) %></td></tr>
</ItemTemplate></q:Repeater>
<tr><th>标题</th><td><q:TextBox ID="txtName" runat="server" /></td></tr>
<tr><th>模板</th><td><q:TextBox ID="txtTemplate" runat="server" /><c:HiddenField ID="txtTemplateRoot" runat="server" /></td></tr>
<tr><th>文件名</th><td><q:TextBox ID="txtHtmlName" runat="server" /></td></tr>
<tr><th>URL</th><td><q:TextBox ID="txtUrl" runat="server" ReadOnly="true" /></td></tr>
<tr><th>发布点</th><td><q:TextBox ID="txtSelfPSN" runat="server" /></td></tr>
<tr><th>发布URL</th><td><q:TextBox ID="txtSelfUrl" runat="server" /></td></tr>
<tr><th>转向地址</th><td><q:TextBox ID="txtExtraUrl" runat="server" /></td></tr>
<tr><th>排序</th><td><q:TextBox ID="txtDisplayOrder" runat="server" Text="0" /></td></tr>
<tr><th>置顶权重</th><td><q:TextBox ID="txtTopWeight" runat="server" Text="0" /></td></tr>
<tr><th>推荐权重</th><td><q:TextBox ID="txtEliteWeight" runat="server" Text="0" /></td></tr>
<tr><th>SEO标题</th><td><q:TextBox ID="txtSEOTitle" runat="server" /></td></tr>
<tr><th>SEO关键词</th><td><q:TextBox ID="txtSEOKey" runat="server" /></td></tr>
<tr><th>SEO描述</th><td><q:TextBox ID="txtSEODescription" runat="server" TextMode="MultiLine" /></td></tr>
</table>
<q:Button ID="btnSubmit" runat="server" Text="保存" OnClick="btnSubmit_Click" OnClientClick="return check(this.form);" />
</div>
<div id="tip_panel" runat="server" visible="false"><%=m_strMsg%> <%=m_strURL%><br />
<a href="<%=m_strGoToURL%>">继续编辑</a> <a href="<%=m_strAddURL%>">继续添加</a> <a href="content_list.aspx?nodeid=<%=m_intNodeId%>">返回列表</a></div>
</form>
</body>
</html>
