namespace Qualatec.CMS.Web.Admin
{
    public partial class content_saveAdvance
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl topIt_panel;

        protected global::Qualatec.Base.Control.TextBox Weight;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl pinkIt_panel;

        protected global::Qualatec.Base.Control.TextBox EliteWeight;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl sortIt_panel;

        protected global::Qualatec.Base.Control.TextBox SortWeight;
    }
}
