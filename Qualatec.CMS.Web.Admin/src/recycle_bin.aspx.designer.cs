namespace Qualatec.CMS.Web.Admin
{
    public partial class recycle_bin
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::Qualatec.Base.Control.Repeater rptrecyclelist;

        protected global::Qualatec.Base.Control.Button Button1;

        protected global::Qualatec.Base.Control.TextBox TextBox1;

        protected global::Qualatec.CMS.Web.Controls.UC_Page_Post Pager1;
    }
}
