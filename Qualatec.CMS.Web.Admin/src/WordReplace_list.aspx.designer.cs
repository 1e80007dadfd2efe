namespace Qualatec.CMS.Web.Admin
{
    public partial class WordReplace_list
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::Qualatec.Base.Control.Repeater rptList;

        protected global::Qualatec.Base.Control.Button btnSubmit;

        protected global::Qualatec.CMS.Web.Controls.UC_Page_Post UC_Pager;
    }
}
