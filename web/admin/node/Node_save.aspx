<%@ Page Language="C#" AutoEventWireup="true" Inherits="Qualatec.CMS.Web.Admin.Node_Save" %>
<%@ Register TagPrefix="q" Namespace="Qualatec.Base.Control" Assembly="Qualatec.Base.Control" %>
<%@ Register TagPrefix="c" Namespace="Qualatec.CMS.Controls" Assembly="Qualatec.Base.Control" %>
<html>
<head runat="server"><title>结点</title><script src="../js/admin.js"></script>
<script>function setTargetNodeID(id) { location.href = location.pathname + '?nodeid=<%= m_id %>&newpid=' + id; }</script></head>
<body>
<form id="form1" runat="server">
<div id="panel_main" runat="server">
<p><%= m_IsAdd ? "添加结点" : "修改结点" %>：<%= m_strParentName %>
<% if (m_id > 0) { %> | <a href="NodeAddionalPub_list.aspx?nodeid=<%= m_id %>">附加发布</a> | <a href="NodeContentSort_list.aspx?nid=<%= m_id %>">信息分类</a>
 | <a href="javascript:show_dialog('Sort_Node.aspx?nodeid=<%= m_id %>',300,120,'排序')">排序</a>
 | <a href="javascript:show_dialog('../LeftTree.aspx?menu=tree_panel&view=node_select&movenodeid=<%= m_id %>',300,300,'移动到')">移动</a><% } %></p>
<table id="table_tab" runat="server">
<tr id="tr_ddlNodeTypeId" runat="server"><td>结点类型</td><td><q:DropDownList ID="ddlNodeTypeId" runat="server" DataTextField="Name" DataValueField="NodeTypeId" AutoPostBack="true" OnSelectedIndexChanged="ddlNodeTypeId_SelectedIndexChanged" /></td></tr>
<tr id="tr_ddlModelId" runat="server"><td>内容模型</td><td><q:DropDownList ID="ddlModelId" runat="server" DataTextField="Name" DataValueField="ModelId" /></td></tr>
<tr id="tr_ddlInheritNodeID" runat="server" visible="false"><td>继承结点</td><td><select name="ddlInheritNodeID"><%= strOptions %></select></td></tr>
</table>
<table>
<tr><td>结点名称</td><td><q:TextBox ID="txtName" runat="server" /></td></tr>
<tr><td>关键字</td><td><q:TextBox ID="txtKeyWord" runat="server" /></td></tr>
<tr><td>发布方式</td><td><q:RadioButtonList ID="rbtnContentPubTypeId" runat="server" DataTextField="Name" DataValueField="ContentPubTypeId" RepeatDirection="Horizontal" /></td></tr>
<tr><td>自动发布</td><td><q:RadioButtonList ID="rblIsAuoPub" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="1">是</asp:ListItem><asp:ListItem Value="0" Selected="True">否</asp:ListItem></q:RadioButtonList></td></tr>
<tr><td>编辑器</td><td><q:DropDownList ID="ddlEditor" runat="server" DataTextField="VarName" DataValueField="VarValue" /> 分页 <q:DropDownList ID="ddlPager" runat="server" DataTextField="VarName" DataValueField="VarValue" /></td></tr>
<tr><td>水印图片</td><td><q:TextBox ID="TxtWaterpic" runat="server" /><c:HiddenField ID="TxtWaterpicroot" runat="server" /></td></tr>
<tr><td>首页模板</td><td><c:HiddenField ID="txtIndexTemplateRoot" runat="server" /><q:TextBox ID="txtIndexTemplate" runat="server" /></td></tr>
<tr><td>内容页模板</td><td><c:HiddenField ID="txtDetailTemplateRoot" runat="server" /><q:TextBox ID="txtDetailTemplate" runat="server" /></td></tr>
<q:Literal ID="ltTemplate" runat="server"><tr><td>{0}</td><td><input type="hidden" id="{1}Root" name="{1}Root" value="$value2$" /><input type="text" id="{1}" name="{1}" value="$value1$" />
 <a href="javascript:show_dialog('../AdminSelect.aspx?roottype=templete&setid={1}Root',400,260,'模板目录')">目录</a></td></tr></q:Literal>
<tr><td>发布点(PSN)</td><td><q:TextBox ID="txtHtmlPSN" runat="server" /> URL <q:TextBox ID="txtHtmlUrl" runat="server" /></td></tr>
<tr><td>首页文件名</td><td><q:TextBox ID="txtIndexName" runat="server" /></td></tr>
<tr><td>目录规则</td><td><q:TextBox ID="txtHtmlRootReg" runat="server" /><q:DropDownList ID="ddlHtmlRootReg" runat="server" DataTextField="Key" DataValueField="Value" onchange="document.getElementById('txtHtmlRootReg').value=this.value" /></td></tr>
<tr><td>内容页命名规则</td><td><q:TextBox ID="txtHtmlNameReg" runat="server" /></td></tr>
<tr><td>资源发布点</td><td><q:TextBox ID="txtSourcePSN" runat="server" /> URL <q:TextBox ID="txtSourceUrl" runat="server" /></td></tr>
<tr><td>资源目录规则</td><td><q:TextBox ID="txtSourceRootReg" runat="server" /><q:DropDownList ID="ddlSourceRootReg" runat="server" DataTextField="Key" DataValueField="Value" onchange="document.getElementById('txtSourceRootReg').value=this.value" /></td></tr>
<tr><td>首页入口URL</td><td><q:TextBox ID="txtIndexPortalURL" runat="server" /></td></tr>
<tr><td>内容入口URL</td><td><q:TextBox ID="txtContentPortalURL" runat="server" /></td></tr>
</table>
<q:Button ID="btnSubmit" runat="server" Text="保存" OnClick="btnSubmit_Click" />
</div>
<div id="panel_reset" runat="server" visible="false"><span id="tipmsg" runat="server"></span>，请重新发布本结点：
<a href="../publish/admin_publish_list.aspx?nodeid=<%= m_NodeInfo.NodeId %>">发布</a>
<a href="javascript:get('../publish/content_saveAdvance.aspx?ac=ajax_resetnode_url&nodeid=<%= m_NodeInfo.NodeId %>',function(t){alert(JSON.parse(t).msg)})">更新内容URL</a></div>
</form>
</body>
</html>
