<%@ Page Language="C#" AutoEventWireup="true" Inherits="Qualatec.CMS.Web.Admin.admin_publish" %>
<%@ Register TagPrefix="q" Namespace="Qualatec.Base.Control" Assembly="Qualatec.Base.Control" %>
<html>
<head runat="server"><title>发布</title></head>
<body>
<form id="form1" runat="server">
<p>结点页: <span id="spaceusedNode" runat="server"></span></p>
<p>额外页: <span id="spaceusedExtraPub" runat="server"></span></p>
<p>内容页: <span id="spaceusedContent" runat="server"></span></p>
<p id="msg"></p>
<q:Button ID="btnConcel" runat="server" Text="返回" OnClick="btnSubmit_Click" />
<q:Literal ID="ltJS" runat="server"><script type="text/javascript">
(function () {{
  var jobs = [], nodes = '{0}'.split(','), once = {1}, contents = '{2}' ? '{2}'.split(',') : [], i;
  // Content first: index and extra pages list only what is already published.
  if ({7}) for (i = 0; i < contents.length; i += once) jobs.push(['spaceusedContent', 'type=content&contentids=' + contents.slice(i, i + once).join(',')]);
  if ({6}) nodes.forEach(function (n) {{ if (n) jobs.push(['spaceusedNode', 'type=node&nodeIds=' + n + '&index=1&countNum={9}']); }});
  if ({8} && '{5}') jobs.push(['spaceusedExtraPub', 'type=Extra&Extras={5}&index=1&countNum=1']);
  function next() {{
    var j = jobs.shift(), x;
    if (!j) {{ document.getElementById('msg').innerHTML = '{3}: 完成'; return; }}
    x = new XMLHttpRequest(); x.open('GET', 'admin_publish.aspx?AjaxPostBack=1&' + j[1] + '&r=' + Math.random());
    x.onload = function () {{ document.getElementById(j[0]).innerHTML += ' ' + j[1].split('&')[1] + ':' + x.responseText; next(); }}; x.send();
  }}
  next();
}})();
</script></q:Literal>
</form>
</body>
</html>
