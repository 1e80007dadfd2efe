<%@ Page Language="C#" AutoEventWireup="true" Inherits="Qualatec.CMS.Web.Admin.advertisement_update" %>
<%@ Register TagPrefix="q" Namespace="Qualatec.Base.Control" Assembly="Qualatec.Base.Control" %>
<html>
<head id="Head1" runat="server"><title>更新广告JS</title></head>
<body>
<form id="form1" runat="server">
<a href="advertisement_list.aspx">广告列表</a> | <a href="advertisement_save.aspx">添加广告</a> | <a href="advertisement_hits.aspx">点击统计</a> | <a href="advertisement_update.aspx">更新JS</a> | <a href="advertisement_setting.aspx">设置</a>
<p>更新: <span id="spaceusedAdUpdate" runat="server"></span></p>
<p>删除: <span id="spaceusedAdDel" runat="server"></span></p>
<p id="msg"></p>
<q:Button ID="btnConcel" runat="server" Text="返回" OnClick="btnSubmit_Click" />
<q:Literal ID="ltJS" runat="server"><script type="text/javascript">
(function () {{
  var jobs = [], del = '{0}', up = '{1}';
  if ({2}) del.split(',').forEach(function (i) {{ jobs.push('type=Del&ids=' + i); }});
  if ({3}) up.split(',').forEach(function (i) {{ jobs.push('type=Up&ids=' + i); }});
  function next() {{
    var j = jobs.shift(), x;
    if (!j) {{ document.getElementById('msg').innerHTML = '完成'; return; }}
    x = new XMLHttpRequest(); x.open('GET', 'advertisement_update.aspx?AjaxPostBack=1&' + j + '&r=' + Math.random());
    x.onload = function () {{ document.getElementById(j.indexOf('type=Up') == 0 ? 'spaceusedAdUpdate' : 'spaceusedAdDel').innerHTML += j.replace(/.*ids=/, '') + ': ' + x.responseText + ' '; next(); }}; x.send();
  }}
  next();
}})();
</script></q:Literal>
</form>
</body>
</html>
