<%@ Page Language="C#" AutoEventWireup="true" Inherits="Qualatec.CMS.Web.Admin.GetFileTree" %>
<form id="form1" runat="server"></form>
