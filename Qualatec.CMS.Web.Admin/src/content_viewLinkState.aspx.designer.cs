namespace Qualatec.CMS.Web.Admin
{
    public partial class content_viewLinkState
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
