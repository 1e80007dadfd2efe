<%@ Page Language="C#" AutoEventWireup="true" Inherits="Qualatec.CMS.Web.ExtraBus.Page_Load_RecommentCheckCode" %>
