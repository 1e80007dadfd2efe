namespace Qualatec.CMS.Web.Admin
{
    public partial class PSN_list
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::Qualatec.Base.Control.DropDownList ddlType;

        protected global::Qualatec.Base.Control.Repeater rptList;
    }
}
