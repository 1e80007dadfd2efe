namespace Qualatec.CMS.Web.Admin
{
    public partial class GetCheckCode
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
    }
}
