<%@ Page Language="C#" AutoEventWireup="true" Inherits="Qualatec.CMS.Web.Admin.Node_control" %>
<form id="form1" runat="server"></form>
