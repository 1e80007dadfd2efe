namespace Qualatec.CMS.Web.Admin
{
    public partial class SelNodeTree
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Qualatec.Base.Control.Repeater rptList;
    }
}
