<%@ Page Language="C#" AutoEventWireup="true" Inherits="Qualatec.CMS.Web.UI.SwfUpload_Upload" %>
