namespace Qualatec.CMS.Web.Admin
{
    public partial class ContentPubType_list
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Qualatec.Base.Control.TextBox txtName;
        protected global::Qualatec.Base.Control.CheckBox chkIsStatic;
        protected global::Qualatec.Base.Control.TextBox txtDisposeNum;
        protected global::Qualatec.Base.Control.Button btnSubmit;
        protected global::Qualatec.Base.Control.Repeater rptList;
    }
}
