/*
 * Add-or-edit form for one node type, shown inside a parent frame. The first request reads the id
 * from the query into view state and, if a record exists, caches it in page view state and fills
 * the boxes. Submit later reads the same id back, reuses the cached record or reloads it,
 * overwrites name and keyword, saves, and asks the parent page to reset.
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
    public partial class NodeType_save : BaseAdmin
    {
        /// <summary>
        /// Set by LoadBase only on the first request; on postbacks LoadBase is skipped, so the
        /// field keeps its initial true.
        /// </summary>
        protected bool m_IsAdd = true;
        protected int m_id = 0;
		NodeTypeManage oNodeTypeManage = new NodeTypeManage();
		protected string m_strNodeName = "";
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
            LoadData();
        }
        protected void btnSubmit_Click(object sender, System.EventArgs e)
        {
			string msg = "参数名或参数关键字";
			if (!PageAssist.CheckForm(this.txtName, ref msg) || !PageAssist.CheckForm(this.txtKeyWords, ref msg))
            {
                base.Alert(msg);
                return;
            }
			NodeTypeInfo model = new NodeTypeInfo();
			// An id of 0, or one that does not parse, skips the lookup, so the blank model built
			// above is what gets filled and saved.
			int.TryParse(base.GetRequestViewState("id"), out m_id);
			if (m_id > 0)
			{

				if (base.GetPageViewState("model") != null)
				{
					model = (NodeTypeInfo)base.GetPageViewState("model");
				}
				else
				{
					model = oNodeTypeManage.GetInfoById(m_id);
					if (model == null)
					{
						model = new NodeTypeInfo();
						base.Alert("要修改的信息不存在了");
						// If the record has been removed in the meantime, the parent frame is
						// reset and nothing is saved.
						base.ExecuteJs("parent.reset();");
						return;
					}
				}
			}
			model.KeyWord = txtKeyWords.Text.Trim();
			model.Name = txtName.Text.Trim();
			base.SubmitAlertAndParReset(oNodeTypeManage.Save(model));
        }
        public void LoadBase()
		{
			int.TryParse(base.InitRequestViewState("id"), out m_id);
			NodeTypeInfo typeInfo = oNodeTypeManage.GetInfoById(m_id);
			if (typeInfo != null)
			{
				base.InitPageViewState("model", typeInfo);
				this.txtKeyWords.Text = typeInfo.KeyWord;
				this.txtName.Text = typeInfo.Name;
				m_IsAdd = false;
			}
			else
			{
				m_IsAdd = true;
				this.txtKeyWords.Enabled = true;
			}

        }
        public void LoadData()
        {}
    }
}
