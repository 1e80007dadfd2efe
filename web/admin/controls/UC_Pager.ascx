<%@ Control Language="C#" AutoEventWireup="true" Inherits="Qualatec.CMS.Web.Controls.UC_Pager" %>
<asp:Table ID="Table1" runat="server" CssClass="pager" />
