<%@ Page Language="C#" AutoEventWireup="true" Inherits="Qualatec.CMS.Web.Admin.GetContextMenu" %>
<form id="form1" runat="server"></form>
