namespace Qualatec.CMS.Web.Admin
{
    public partial class LeftTree
    {
        protected global::System.Web.UI.HtmlControls.HtmlTable setting_panel;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl tree_panel;

        protected global::Qualatec.Base.Control.Literal publist_js;

        protected global::Qualatec.Base.Control.Literal site_js;

        protected global::System.Web.UI.HtmlControls.HtmlTable tbRecomment;

        protected global::System.Web.UI.HtmlControls.HtmlTable tbAdvertisement;

        protected global::System.Web.UI.HtmlControls.HtmlTable tbContentClick;
    }
}
