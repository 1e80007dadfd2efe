<%@ Page Language="C#" AutoEventWireup="true" Inherits="Qualatec.CMS.Web.Admin.admin_publish_list" %>
<html>
<head runat="server"><title>发布</title></head>
<body>
<form action="admin_publish.aspx" method="get">
<input type="hidden" name="nodeid" value="<%=Qualatec.Base.Common.RequestHelper.RequestInt("nodeid")%>" />
<select name="ac"><% if (Qualatec.Base.Common.RequestHelper.RequestInt("nodeid") <= 0) { %><option value="allnodepub">发布整站(未发布内容)</option><option value="allnoderefresh">更新整站</option><% } else { %><option value="nodepub">发布结点页和未发布内容</option><option value="repuball">重新发布结点页和已发布内容</option><option value="repubcontent">重新发布已发布内容</option><option value="pubnode">发布结点页</option><option value="noderefresh">更新结点</option><option value="refreshextraall">发布额外页</option><option value="concelpubnode">取消发布结点页</option><option value="concelpuball">取消发布</option><% } %></select>
<label><input type="checkbox" name="include_sub" value="1" />含子结点</label>
更新: <label><input type="checkbox" name="refresh_index" value="1" checked="checked" />结点页</label> <label><input type="checkbox" name="refresh_content" value="1" checked="checked" />内容</label> <label><input type="checkbox" name="refresh_extra" value="1" />额外页</label>
每次 <input name="onceOper" value="2" size="3" /> <input type="submit" value="开始" />
</form>
<a href="admin_publish_eidt.aspx?ac=edit&nodeid=<%=Qualatec.Base.Common.RequestHelper.RequestInt("nodeid")%>">选择结点</a> |
<a href="content_search_result.aspx?nodeid=<%=Qualatec.Base.Common.RequestHelper.RequestInt("nodeid")%>">内容发布状态</a> | <a href="sitePublish.aspx">整站发布</a> | <a href="admin_extrapublish.aspx?ac=viewindex&nodeid=<%=Qualatec.Base.Common.RequestHelper.RequestInt("nodeid")%>" target="_blank">浏览</a> | <a href="PublishFileFormat.aspx">命名规则</a>
</body>
</html>
