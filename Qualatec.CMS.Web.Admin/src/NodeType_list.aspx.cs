/*
 * Lists node types and adds or deletes them in place; after every change LoadBase rebinds the
 * repeater and clears both input boxes.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Qualatec.CMS.Common;
using Qualatec.CMS.Config;
using Qualatec.CMS.Web.UI;
using Qualatec.CMS.Business;
using Qualatec.Base.Control;
using Qualatec.CMS.Plugin;
using Qualatec.Base.Common;
using Qualatec.CMS.Model;

namespace Qualatec.CMS.Web.Admin
{
    public partial class NodeType_list : BaseAdmin
    {
        protected string m_strTitle = "结点类型管理";
        NodeTypeManage oNodeTypeManage = new NodeTypeManage();
		protected override void SubPageInit()
		{
			m_SubPagePermission = PermissionKeys.PermissionEnum.Edit;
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
            System.Web.UI.WebControls.LinkButton btn = (System.Web.UI.WebControls.LinkButton)sender;
            int id = 0;
            // A CommandArgument that is not a number leaves id at 0, and 0 is still passed to the
            // delete call.
            int.TryParse(btn.CommandArgument, out id);
            base.SubmitAlertDelete(oNodeTypeManage.DeleteInfoById(id));
            this.LoadBase();
        }
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
			string msg = "名称 、Key";
            // The msg string names both fields and is passed by ref, so CheckForm can rewrite it
            // into the alert text; the second check runs only if the first one passes.
            if (!PageAssist.CheckForm(this.txtName, ref msg) || !PageAssist.CheckForm(this.txtKeyWord, ref msg))
            {
                base.Alert(msg);
                return;
            }
			NodeTypeInfo model = new NodeTypeInfo();
			// Both fields are trimmed and passed through Utils.RemoveHtml; no id is set on this
			// freshly built model before it is saved.
			model.KeyWord = Utils.RemoveHtml(this.txtKeyWord.TextTrim);
			model.Name = Utils.RemoveHtml(this.txtName.TextTrim);
			base.SubmitAlert(oNodeTypeManage.Save(model));
			this.LoadBase();
        }
        //加载
        public void LoadBase()
        {
            this.txtName.Text = "";
			this.txtKeyWord.Text = "";
			// Rows are ordered by NodeTypeId ascending.
			this.rptList.DataSource = oNodeTypeManage.GetListByCondition(0,"", " NodeTypeId asc");
            rptList.DataBind();
        }
    }
}
