namespace Qualatec.CMS.Web.Admin
{
    public partial class FormInputLimitType_list
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Qualatec.Base.Control.TextBox txtName;
        protected global::Qualatec.Base.Control.TextBox txtKeyWord;
        protected global::Qualatec.Base.Control.TextBox txtRegStr;
        protected global::Qualatec.Base.Control.Button btnSubmit;
        protected global::Qualatec.Base.Control.Repeater rptList;
    }
}
