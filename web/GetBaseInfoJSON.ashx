<%@ WebHandler Language="C#" Class="Qualatec.CMS.Web.ExtraBus.GetBaseInfoJSON" %>
