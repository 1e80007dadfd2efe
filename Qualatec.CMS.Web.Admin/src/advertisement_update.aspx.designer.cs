namespace Qualatec.CMS.Web.Admin
{
    public partial class advertisement_update
    {
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.HtmlControls.HtmlGenericControl spaceusedAdUpdate;
        protected System.Web.UI.HtmlControls.HtmlGenericControl spaceusedAdDel;
        protected Qualatec.Base.Control.Button btnConcel;
        protected Qualatec.Base.Control.Literal ltJS;
    }
}
