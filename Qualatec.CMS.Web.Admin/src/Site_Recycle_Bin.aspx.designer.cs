namespace Qualatec.CMS.Web.Admin
{
    public partial class Site_Recycle_Bin
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
