/*
 * Edits or creates one content publish-type record, which holds a name, a static flag and a
 * numeric DisposeNum. On the first request LoadBase reads the id, fills the form from the stored
 * record and caches that record in page view state. A submit postback validates the inputs, then
 * reuses the cached record, reloads it, or starts a new one when the id is not positive, copies
 * the form values into it and passes it to the manager's Save.
 */
using Qualatec.Base.Common;
using Qualatec.Base.Control;
using Qualatec.CMS.Business;
using Qualatec.CMS.Common;
using Qualatec.CMS.Model;
using Qualatec.CMS.UserManage;
using Qualatec.CMS.Web.UI;
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace Qualatec.CMS.Web.Admin
{
	public class ContentPubType_save : BaseAdmin
	{
		protected HtmlHead Head1;

		protected HtmlForm Form1;

		protected Qualatec.Base.Control.TextBox txtName;

		protected Qualatec.Base.Control.CheckBox chkIsStatic;

		protected Qualatec.Base.Control.TextBox txtDisposeNum;

		protected Qualatec.Base.Control.Button btnSubmit;

		/// <summary>
		/// Starts true and is cleared by LoadBase only when the id resolves to a stored record.
		/// </summary>
		protected bool m_IsAdd = true;

		protected int m_id = 0;

		private ContentPubTypeManage oContentPubTypeManage = new ContentPubTypeManage();

		protected string m_linkStr = "";


		protected override void SubPageInit()
		{
			m_SubPagePermission = Qualatec.CMS.Plugin.PermissionKeys.PermissionEnum.维护栏目发布类型;
		}

		protected void Page_Load(object sender, EventArgs e)
		{
			if (!IsPostBack)
			{
				LoadBase();
			}
			// Runs on every request, postbacks included; on the first request it runs after
			// LoadBase.
			LoadData();

		}


		protected void btnSubmit_Click(object sender, EventArgs e)
		{
			string alerttxt = "名称";
			if (!CMS.Common.PageAssist.CheckForm(txtName, ref alerttxt))
			{
				this.Alert(alerttxt);

				return;
			}
			// Checked here so the ParseInt below only receives text that IsNumeric has accepted.
			if (!TypeHelper.IsNumeric(txtDisposeNum.Text))
			{
				this.Alert("列表前N页静态值必须是数字类型");

				return;
			}
			#region 添加修改具体执行 
			ContentPubTypeInfo model = new ContentPubTypeInfo();
			// A missing or non-numeric id leaves m_id at 0, which skips the lookup and saves the
			// model as a new record.
			int.TryParse(GetRequestViewState("id"), out m_id);
			if (m_id > 0)
			{

				// Prefers the copy LoadBase cached under "model", so any fields not on this form
				// keep their loaded values.
				if (GetPageViewState("model") != null)
				{
					model = (ContentPubTypeInfo)GetPageViewState("model");
				}
				else
				{
					model = oContentPubTypeManage.GetInfoById(m_id);
					// The record has gone since the form was opened, so the page shows an alert
					// and resets the parent frame instead of saving a blank record as a new one.
					if (model == null)
					{
						model = new ContentPubTypeInfo();

						Alert("要修改的信息不存在了");
						ExecuteJs("parent.reset();");
						return;
					}
				}
			}


			model.DisposeNum = TypeHelper.ParseInt(txtDisposeNum.TextTrim);
			model.Name = Utils.RemoveHtml(txtName.TextTrim);
			model.IsStatic = chkIsStatic.Checked;

			SubmitAlertAndParReset(oContentPubTypeManage.Save(model));
			#endregion
		}

		public void LoadBase()
		{
			int.TryParse(InitRequestViewState("id"), out m_id);

			ContentPubTypeInfo model = oContentPubTypeManage.GetInfoById(m_id);
			if (model != null)
			{
				txtName.Text = model.Name;
				txtDisposeNum.Text = model.DisposeNum.ToString();
				chkIsStatic.Checked = model.IsStatic;

				InitPageViewState("model", model);
				m_IsAdd = false;
			}
			else
			{
				m_IsAdd = true;
			}

		}


		public void LoadData()
		{
		}

	}
}
