<%@ Control Language="C#" AutoEventWireup="true" Inherits="Qualatec.CMS.Web.controls.UC_AdminFoot" %>
<div class="foot">Qualatec CMS</div>
