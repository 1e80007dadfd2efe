namespace Qualatec.CMS.Web.Admin
{
    public partial class content_search_result
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Qualatec.Base.Control.DropDownList ddlPublishStatus;
        protected global::Qualatec.Base.Control.TextBox txtPubTime;
        protected global::Qualatec.Base.Control.TextBox SearchKeywords;
        protected global::Qualatec.Base.Control.Repeater repTitleList;
        protected global::Qualatec.Base.Control.Repeater rptList;
        protected global::Qualatec.Base.Control.TextBox txtDate;
        protected global::Qualatec.Base.Control.DropDownList ddlHour;
        protected global::Qualatec.Base.Control.DropDownList ddlMinute;
        protected global::Qualatec.Base.Control.DropDownList ddlSecond;
        protected global::Qualatec.CMS.Web.Controls.UC_Pager Pager;
    }
}
