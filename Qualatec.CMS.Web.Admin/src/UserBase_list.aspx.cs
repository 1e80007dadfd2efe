/*
 * Shows the admin user accounts in a repeater and lets each row delete its user. The list is bound
 * on the first load and bound again after every delete, since post-backs do not otherwise rebind
 * it.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Qualatec.CMS.Config;
using Qualatec.CMS.Common;
using Qualatec.CMS.Business;
using Qualatec.CMS.Model;
using static Qualatec.CMS.Plugin.PermissionKeys;
using static Qualatec.CMS.Plugin.LogKeys;
using Qualatec.Base.Control;
using Qualatec.CMS.Web.UI;
using Qualatec.Base.Common;

namespace Qualatec.CMS.Web.Admin
{
    public class UserBase_list : Qualatec.CMS.Web.UI.BaseAdmin
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected Qualatec.Base.Control.Repeater rptList;
        protected bool m_IsAdd = true;
        protected int m_id = 0;
        protected string m_Title = "";
        protected override void SubPageInit()
        {
            this.m_SubPagePermission = PermissionEnum.AdminMemberModel;
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                BindData();
            }
        }

        protected void lbtnDelete_Click(object sender, EventArgs e)
        {
            System.Web.UI.WebControls.LinkButton lb = (System.Web.UI.WebControls.LinkButton)sender;
            int id = 0;
            // The row's id travels in the link's CommandArgument; text that does not parse leaves
            // id at 0, and that 0 is still logged and passed to the delete call.
            int.TryParse(lb.CommandArgument, out id);
            this.SaveLog(OperObject.UserManage, OperResult.Delete,id.ToString());
            this.SubmitAlert(this.m_IAdminUser.DeleteUserInfoById(id));
            BindData();
        }

        public void BindData()
        {
            // Leaves out the account whose LogName is admin and orders the rest by UserBaseId
            // ascending.
            this.rptList.DataSource = m_IAdminUser.GetListByConditionForRealPubCount(0, "and LogName!='admin'", " UserBaseId asc");
            this.rptList.DataBind();
        }
    }
}
