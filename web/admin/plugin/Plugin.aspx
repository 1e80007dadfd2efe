<%@ Page Language="C#" AutoEventWireup="true" Inherits="Qualatec.CMS.Web.Admin.Plugin_menu" %>
<form id="form1" runat="server"></form>
