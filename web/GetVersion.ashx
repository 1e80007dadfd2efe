<%@ WebHandler Language="C#" Class="Qualatec.CMS.Web.ExtraBus.Page_Load_GetVersion" %>
