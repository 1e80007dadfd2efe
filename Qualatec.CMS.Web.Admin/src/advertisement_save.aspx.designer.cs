namespace Qualatec.CMS.Web.Admin
{
    public partial class advertisement_save
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Qualatec.Base.Control.TextBox txtName;
        protected global::Qualatec.Base.Control.TextBox txtDetail;
        protected global::Qualatec.Base.Control.TextBox txtRedirect;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow trHits;
        protected global::Qualatec.Base.Control.TextBox txtHits;
        protected global::Qualatec.Base.Control.TextBox txtPageName;
        protected global::Qualatec.Base.Control.RadioButtonList rbtShowModel;
        protected global::Qualatec.Base.Control.TextBox txtMaturityTime;
        protected global::Qualatec.Base.Control.DropDownList ddlHour;
        protected global::Qualatec.Base.Control.DropDownList ddlMinute;
        protected global::Qualatec.Base.Control.DropDownList ddlSecond;
        protected global::Qualatec.Base.Control.RadioButtonList rbtIsValid;
        protected global::Qualatec.Base.Control.Button btnSubmit;
    }
}
