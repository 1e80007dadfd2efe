namespace Qualatec.CMS.Web.Admin
{
    public partial class advertisement_setting
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Qualatec.Base.Control.RadioButtonList rbtAdvertisementEnable;
        protected global::Qualatec.Base.Control.RadioButtonList rbtAdvertisementDel;
        protected global::Qualatec.Base.Control.RadioButtonList rbtAdvertisementTypeDefault;
        protected global::Qualatec.Base.Control.TextBox txtAdvertisementDynamicAccessUrl;
        protected global::Qualatec.Base.Control.TextBox txtAdvertisementRoot;
        protected global::Qualatec.Base.Control.TextBox txtAdvertisementUpLoadRootPSN;
        protected global::Qualatec.Base.Control.TextBox txtAdvertisementUpLoadRootUrl;
        protected global::Qualatec.Base.Control.TextBox txtAdvertisementSkipURL;
        protected global::Qualatec.Base.Control.Button btnSubmit;
    }
}
