<%@ Page Language="C#" AutoEventWireup="true" Inherits="Qualatec.CMS.Web.Admin.admin_publish_eidt" %>
<html>
<head runat="server"><title>发布结点</title></head>
<body>
<form id="form1" runat="server"></form>
<form action="admin_publish.aspx" method="get">
结点 <select name="nodeid"><%=strOptions%></select><br />
<select name="ac"><option value="nodepub">发布结点页和未发布内容</option><option value="repuball">重新发布结点页和已发布内容</option><option value="repubcontent">重新发布已发布内容</option><option value="pubnode">发布结点页</option><option value="noderefresh">更新结点</option><option value="refreshextraall">发布额外页</option><option value="concelpubnode">取消发布结点页</option><option value="concelpuball">取消发布</option></select>
<label><input type="checkbox" name="include_sub" value="1" />含子结点</label>
更新: <label><input type="checkbox" name="refresh_index" value="1" checked="checked" />结点页</label> <label><input type="checkbox" name="refresh_content" value="1" checked="checked" />内容</label> <label><input type="checkbox" name="refresh_extra" value="1" />额外页</label>
每次 <input name="onceOper" value="2" size="3" /> <input type="submit" value="开始" />
</form>
</body>
</html>
