namespace Qualatec.CMS.Web.Admin
{
    public partial class advertisement_hits
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

        protected global::System.Web.UI.HtmlControls.HtmlForm Form2;

        protected global::Qualatec.Base.Control.TextBox adid;

        protected global::Qualatec.Base.Control.TextBox txtAddTimeBegin;

        protected global::Qualatec.Base.Control.TextBox txtAddTimeEnd;

        protected global::Qualatec.Base.Control.TextBox txtIP;

        protected global::Qualatec.Base.Control.Button btSearch;

        protected global::Qualatec.Base.Control.Repeater rptList;

        protected global::Qualatec.CMS.Web.Controls.UC_Pager Pager;
    }
}
