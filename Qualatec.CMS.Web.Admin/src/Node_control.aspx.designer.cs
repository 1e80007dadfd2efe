namespace Qualatec.CMS.Web.Admin
{
    public partial class Node_control
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
