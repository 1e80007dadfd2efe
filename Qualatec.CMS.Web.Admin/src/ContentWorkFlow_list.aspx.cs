/*
 * Admin page that lists content workflow entries and lets the user add a new entry or delete one
 * from the list. The list and the empty form are bound only on the first GET, and each add or
 * delete handler calls LoadBase again so the repeater shows the change and the inputs are cleared.
 * Access is tied to the Catalog permission through SubPageInit, and one ContentWorkFlowManage
 * instance serves every handler in a request.
 */
using System;

using Qualatec.Base.Common;
using Qualatec.CMS.Business;
using Qualatec.CMS.Common;
using Qualatec.CMS.Model;
using Qualatec.CMS.Plugin;

using Qualatec.CMS.UserManage;
using Qualatec.CMS.Web.UI;

namespace Qualatec.CMS.Web.Admin
{
    public class ContentWorkFlow_list : BaseAdmin
    {
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected Qualatec.Base.Control.TextBox txtName;
        protected Qualatec.Base.Control.TextBox txtDescription;
        protected Qualatec.Base.Control.Button btnSubmit;
        protected Qualatec.Base.Control.Repeater rptList;

        /// <summary>
        /// 页面标题
        /// </summary>
        protected string m_strTitle = "投稿流程";
        /// <summary>
        /// Created with the page, so each request gets its own instance shared by the delete, save
        /// and load code below.
        /// </summary>
        ContentWorkFlowManage oContentWorkFlowManage = new ContentWorkFlowManage();
        
        /// <summary>
        /// 扩展权限KEY
        /// </summary>
        protected override void SubPageInit()
        {
            m_SubPagePermission = PermissionKeys.PermissionEnum.Catalog;
        }
        /// <summary>
        /// 页面加载
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                LoadBase();
            }
        }
        protected void lbtnDelete_Click(object sender, EventArgs e)
        {
            System.Web.UI.WebControls.LinkButton LKB_Action = (System.Web.UI.WebControls.LinkButton)sender;
            int nid = 0;
            // If the CommandArgument does not parse, nid stays 0 and 0 is what DeleteInfoById
            // receives.
            int.TryParse(LKB_Action.CommandArgument, out nid);
            // The return value of the delete goes straight to SubmitAlertDelete, which reports the
            // outcome before the list is rebound.
            SubmitAlertDelete(oContentWorkFlowManage.DeleteInfoById(nid));
            LoadBase();
        }
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            // Starts as the field label and is passed by ref; on failure the alert shows whatever
            // CheckForm leaves in it.
            string strReturnMessage = "名称";
            if (!PageAssist.CheckForm(txtName, ref strReturnMessage))
            {
                Alert(strReturnMessage);
            }
            else
            {
                ContentWorkFlowInfo oContentWorkFlowInfo = new ContentWorkFlowInfo();
                // Both inputs are trimmed and stripped of HTML before they are stored; only the
                // name is checked by CheckForm, so the description may be empty.
                oContentWorkFlowInfo.Description = Utils.RemoveHtml(txtDescription.TextTrim);
                oContentWorkFlowInfo.Name = Utils.RemoveHtml(txtName.TextTrim);

                SubmitAlert(oContentWorkFlowManage.Save(oContentWorkFlowInfo));

                LoadBase();
            }
        }
        public void LoadBase()
        {
            txtName.Text = "";
            txtDescription.Text = "";
            // Rows are ordered by ContentWorkFlowId ascending, so newer entries appear last.
            rptList.DataSource = oContentWorkFlowManage.GetListByCondition(0, "", " ContentWorkFlowId asc");
            rptList.DataBind();
        }
    }
}
