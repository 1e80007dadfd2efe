/*
 * Admin page for listing, adding and deleting content publish types. Each add or delete goes
 * through ContentPubTypeManage, and then LoadBase runs. LoadBase clears the entry form and rebinds
 * the repeater, so the list shows the change on the same response.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Qualatec.CMS.Config;
using Qualatec.CMS.Web.UI;
using Qualatec.CMS.Plugin;
using Qualatec.CMS.Common;
using Qualatec.CMS.Business;
using Qualatec.CMS.Publish;
using Qualatec.CMS.Model;
using Qualatec.Base.Common;

namespace Qualatec.CMS.Web.Admin
{
    public partial class ContentPubType_list : BaseAdmin
    {
        protected string m_strTitle = "结点类型管理";
       ContentPubTypeManage oContentPubTypeManage = new ContentPubTypeManage();
		protected override void SubPageInit()
		{
			m_SubPagePermission = PermissionKeys.PermissionEnum.维护栏目发布类型;
		}
        protected void Page_Load(object sender, System.EventArgs e)
        {
            if (!IsPostBack)
            {
				LoadBase();
            }
        }
        protected void lbtnDelete_Click(object sender, System.EventArgs e)
        {
            LinkButton btn = (LinkButton)sender;
            // If CommandArgument is not a valid integer, TryParse leaves id at 0 and the delete is
            // still called with 0.
            int id = 0;
            int.TryParse(btn.CommandArgument, out id);
            base.SubmitAlertDelete(oContentPubTypeManage.DeleteInfoById(id));
            this.LoadBase();
        }
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
			// msg goes into CheckForm by ref holding the field label, and whatever text it holds
			// afterwards is shown when the check fails.
			string msg = "名称";
            if (!PageAssist.CheckForm(this.txtName, ref msg))
            {
                base.Alert(msg);
                return;
            }
			else if (!TypeHelper.IsNumeric(txtDisposeNum.Text))
            {
				base.Alert("列表前N页静态值必须是数字类型");
                return;
			}
			ContentPubTypeInfo model = new ContentPubTypeInfo();
			// The count is parsed from TextTrim after the numeric check on Text has passed.
			model.DisposeNum = TypeHelper.ParseInt(this.txtDisposeNum.TextTrim);
			model.Name = Utils.RemoveHtml(this.txtName.TextTrim);
			model.IsStatic = this.chkIsStatic.Checked;
			// SubmitAlert gets the Save result, and LoadBase then clears the inputs so the next
			// entry starts blank.
			base.SubmitAlert(oContentPubTypeManage.Save(model));
			this.LoadBase();
        }
        //加载
        public void LoadBase()
        {
            this.txtName.Text = "";
			this.txtDisposeNum.Text = "";
			this.chkIsStatic.Checked = false;
            // Rebinds every row ordered by ContentPubTypeId ascending, so a new type shows last.
            this.rptList.DataSource = oContentPubTypeManage.GetListByCondition(0, "", " ContentPubTypeId asc");
            rptList.DataBind();
        }

    }
}
