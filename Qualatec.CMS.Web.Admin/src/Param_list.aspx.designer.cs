namespace Qualatec.CMS.Web.Admin
{
    public partial class Param_list
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Qualatec.Base.Control.Repeater rptList;
        protected global::Qualatec.Base.Control.Button btnSubmit;
    }
}
