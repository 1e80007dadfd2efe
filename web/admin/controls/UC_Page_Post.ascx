<%@ Control Language="C#" AutoEventWireup="true" Inherits="Qualatec.CMS.Web.Controls.UC_Page_Post" %>
<script type="text/javascript">window.__doPostBack = window.__doPostBack || function (t, a) { var f = document.forms[0]; function h(n, v) { var i = f.elements[n]; if (!i) { i = document.createElement('input'); i.type = 'hidden'; i.name = n; f.appendChild(i); } i.value = v; } h('__EVENTTARGET', t); h('__EVENTARGUMENT', a); f.submit(); };</script>
<asp:Table ID="Table1" runat="server" CssClass="pager" />
