namespace Qualatec.CMS.Web.Admin
{
    public partial class Node_Save
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl panel_main;
        protected global::System.Web.UI.HtmlControls.HtmlTable table_tab;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow tr_ddlNodeTypeId;
        protected global::Qualatec.Base.Control.DropDownList ddlNodeTypeId;
        protected global::Qualatec.Base.Control.TextBox txtName;
        protected global::Qualatec.Base.Control.TextBox txtKeyWord;
        protected global::Qualatec.Base.Control.RadioButtonList rbtnContentPubTypeId;
        protected global::Qualatec.Base.Control.TextBox txtSourcePSN;
        protected global::Qualatec.Base.Control.TextBox txtSourceUrl;
        protected global::Qualatec.Base.Control.TextBox txtSourceRootReg;
        protected global::Qualatec.Base.Control.DropDownList ddlSourceRootReg;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow tr_ddlModelId;
        protected global::Qualatec.Base.Control.DropDownList ddlModelId;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow tr_ddlInheritNodeID;
        protected global::Qualatec.Base.Control.RadioButtonList rblIsAuoPub;
        protected global::Qualatec.Base.Control.DropDownList ddlEditor;
        protected global::Qualatec.Base.Control.DropDownList ddlPager;
        protected global::Qualatec.Base.Control.TextBox TxtWaterpic;
        protected global::Qualatec.CMS.Controls.HiddenField TxtWaterpicroot;
        protected global::Qualatec.Base.Control.TextBox txtIndexTemplate;
        protected global::Qualatec.CMS.Controls.HiddenField txtIndexTemplateRoot;
        protected global::Qualatec.Base.Control.TextBox txtDetailTemplate;
        protected global::Qualatec.CMS.Controls.HiddenField txtDetailTemplateRoot;
        protected global::Qualatec.Base.Control.Literal ltTemplate;
        protected global::Qualatec.Base.Control.TextBox txtHtmlPSN;
        protected global::Qualatec.Base.Control.TextBox txtHtmlUrl;
        protected global::Qualatec.Base.Control.TextBox txtIndexName;
        protected global::Qualatec.Base.Control.TextBox txtHtmlRootReg;
        protected global::Qualatec.Base.Control.DropDownList ddlHtmlRootReg;
        protected global::Qualatec.Base.Control.TextBox txtHtmlNameReg;
        protected global::Qualatec.Base.Control.TextBox txtIndexPortalURL;
        protected global::Qualatec.Base.Control.TextBox txtContentPortalURL;
        protected global::Qualatec.Base.Control.Button btnSubmit;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl panel_reset;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl tipmsg;
    }
}
