<%@ Page Language="C#" AutoEventWireup="true" Inherits="Qualatec.CMS.Web.ExtraBus.Page_Set" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>节点重新保存</title></head>
<body>
<p>节点: <%= LoadAllNode() %></p>
<p>重新保存一个节点: set.aspx?type=nodeset&amp;nodeid=节点编号</p>
</body>
</html>
