namespace Qualatec.CMS.Web.Admin
{
    public partial class CacheSetting
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Qualatec.Base.Control.RadioButtonList rbtCacheEnable;
        protected global::Qualatec.Base.Control.Button btnClearAll;
        protected global::Qualatec.Base.Control.CheckBoxList chkClearCacheList;
        protected global::Qualatec.Base.Control.Button btnSubmit;
    }
}
