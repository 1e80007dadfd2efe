<%@ Page Language="C#" AutoEventWireup="true" Inherits="Qualatec.CMS.Web.Admin.admin_extrapublish" %>
<html><head runat="server"><title></title></head><body><form id="form1" runat="server"></form></body></html>
