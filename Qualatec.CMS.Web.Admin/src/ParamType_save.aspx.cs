/*
 * Edits or adds a parameter type (name, keyword, system flag) chosen by the "cid" request value,
 * and shows links to every parameter type. LoadBase fills the form on the first request and locks
 * the keyword of system parameters. LoadData rebuilds the link strip into m_linkStr on every
 * request. On submit the record is fetched again from the manager by cid, or created new when none
 * matches. It is then updated from the form and saved, and the result is reported through
 * SubmitAlert.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Qualatec.CMS.Business;
using Qualatec.CMS.Model;
using Qualatec.CMS.UserManage;
using Qualatec.CMS.Common;
using Qualatec.CMS.Web.UI;
using Qualatec.Base.Common;
using Qualatec.Base.Control;

namespace Qualatec.CMS.Web.Admin
{
	public class ParamType_save : BaseAdmin
	{
		protected HtmlForm Form1;

		protected Qualatec.Base.Control.TextBox txtName;

		protected Qualatec.Base.Control.TextBox txtKeyWords;

		protected Qualatec.Base.Control.CheckBox chkIsSysParam;

		protected Qualatec.Base.Control.Button btnSubmit;

		protected bool m_IsAdd = true;

		protected int m_cid = 0;

		private ParamTypeManage oParamTypeManage = new ParamTypeManage();

		protected string m_linkStr = "";


		protected override void SubPageInit()
		{
			m_SubPagePermission = Qualatec.CMS.Plugin.PermissionKeys.PermissionEnum.参数类型管理;
		}

		protected void Page_Load(object sender, EventArgs e)
		{
			if (!IsPostBack)
			{
				LoadBase();
			}
			LoadData();

		}

		protected void btnSubmit_Click(object sender, EventArgs e)
		{
			string alerttxt = "参数名或参数关键字";
			if (!PageAssist.CheckForm(txtName, ref alerttxt) || !PageAssist.CheckForm(txtKeyWords, ref alerttxt))
			{
				this.Alert(alerttxt);

				return;
			}
			#region 添加修改具体执行
			ParamTypeInfo typeInfo = new ParamTypeInfo();
			int.TryParse(GetRequestViewState("cid"), out m_cid);
			// Reloads from the store on every save rather than using a view-state copy, so a cid
			// that no longer matches falls back to inserting a new type.
			typeInfo = oParamTypeManage.GetInfoById(m_cid);
			if (typeInfo == null)
			{
				typeInfo = new ParamTypeInfo();
			}

			typeInfo.IsSysParam = chkIsSysParam.Checked;
			typeInfo.KeyWord = txtKeyWords.Text.Trim();
			typeInfo.Name = txtName.Text.Trim();

			Qualatec.Base.EnumSubmitResult i = oParamTypeManage.Save(typeInfo);

			SubmitAlert(i);

			#endregion
		}

		public void LoadBase()
		{
			int.TryParse(InitRequestViewState("cid"), out m_cid);
			ParamTypeInfo typeInfo = oParamTypeManage.GetInfoById(m_cid);
			if (typeInfo != null)
			{
				chkIsSysParam.Checked = typeInfo.IsSysParam;
				txtKeyWords.Text = typeInfo.KeyWord;
				txtName.Text = typeInfo.Name;

				// Keywords of system parameters are read-only in the form; other types keep the
				// box editable.
				if (typeInfo.IsSysParam)
					txtKeyWords.Enabled = false;
				else
					txtKeyWords.Enabled = true;

				m_IsAdd = false;
			}
			else
			{
				m_IsAdd = true;
				txtKeyWords.Enabled = true;
			}
		}

		public void LoadData()
		{
			// m_linkStr starts empty for each page instance, so the strip is built once per
			// request. Example: types 1 "A" and 2 "B" give " | <a ...cid=1>A</a> | <a
			// ...cid=2>B</a>".
			List<ParamTypeInfo> prgTypeList = oParamTypeManage.GetListByCondition(0, "", "ParamTypeId");
			foreach (ParamTypeInfo mdl in prgTypeList)
			{
				m_linkStr += " | <a href=\"ParamType_Save.aspx?cid=" + mdl.ParamTypeId.ToString() + "\" >" + mdl.Name + "</a>";
			}

		}
	}
}
