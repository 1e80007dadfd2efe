namespace Qualatec.CMS.Web.Admin
{
    public partial class NodeAddionalPub_list
    {
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected Qualatec.Base.Control.Repeater rptList;
    }
}
