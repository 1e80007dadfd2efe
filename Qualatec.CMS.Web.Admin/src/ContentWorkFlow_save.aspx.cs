/*
 * Creates or updates a content workflow record that holds a name and a description. On first load,
 * LoadBase reads the "id" value through InitRequestViewState, fetches the record, fills the two
 * text boxes and caches the record in view state under "model". On submit, btnSubmit_Click reads
 * the id back, uses the cached record or else the database, copies the trimmed inputs with HTML
 * removed onto it, and saves. An id of 0 saves a new, empty record carrying the two inputs.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Qualatec.CMS.Web.UI;
using Qualatec.CMS.Plugin;
using static Qualatec.CMS.Plugin.PermissionKeys;
using Qualatec.CMS.Common;
using Qualatec.CMS.Business;
using Qualatec.CMS.Model;
using Qualatec.Base.Common;

namespace Qualatec.CMS.Web.Admin
{
    /// <summary>
    /// 内容工作流维护
    /// </summary>
    public partial class ContentWorkFlow_save : BaseAdmin
    {
        #region 属性
        protected string m_linkStr = "";
        protected bool m_IsAdd = true;
        protected int m_id = 0;
        private ContentWorkFlowManage oContentWorkFlowManage = new ContentWorkFlowManage();
        #endregion

        #region 页面逻辑

        protected override void SubPageInit()
        {
            m_SubPagePermission = PermissionEnum.Add;
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                LoadBase();
            }
            LoadData();
        }
        #region 绑定页面内容
        /// <summary>
        /// 加载界面基本内容
        /// </summary>
        public void LoadBase()
        {
            // TryParse leaves m_id at 0 for a missing or non-numeric id, and the add branch is
            // taken whenever GetInfoById returns null.
            int.TryParse(InitRequestViewState("id"), out m_id);
            ContentWorkFlowInfo oInfo = oContentWorkFlowManage.GetInfoById(m_id);
            if (oInfo != null)
            {
                txtName.Text = oInfo.Name;
                
                txtDescription.Text = oInfo.Description;
                // Caching the loaded record lets the submit handler edit that same object, so any
                // fields the form does not show keep their stored values when it is saved.
                InitPageViewState("model", oInfo);
                m_IsAdd = false;
            }
            else
            {
                m_IsAdd = true;
            }
        }
        /// <summary>
        /// 绑定默认值
        /// </summary>
        public void LoadData()
        {

        }
        #endregion

        #region 按钮处理
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            string strErr = "名称";
            // CheckForm takes the field label by reference, and the text it leaves in strErr is
            // what the alert shows when the check fails.
            if (!PageAssist.CheckForm(txtName, ref strErr))
            {
                Alert(strErr);
                return;
            }

            ContentWorkFlowInfo oInfo = new ContentWorkFlowInfo();
            int.TryParse(GetRequestViewState("id"), out m_id);

           // A non-positive id skips this block and keeps the new empty object, so the save
           // becomes an add.
           if (m_id > 0)
            {
                if (GetPageViewState("model") != null)
                {
                    oInfo = (ContentWorkFlowInfo)GetPageViewState("model");
                }
                else
                {
                    // If view state no longer holds the model, the record is reloaded; if it has
                    // been deleted meanwhile, the user is told and the parent frame is reset
                    // instead of saving.
                    oInfo = oContentWorkFlowManage.GetInfoById(m_id);
                    if (oInfo == null)
                    {
                        oInfo = new ContentWorkFlowInfo();
                        Alert("要修改的信息不存在了");
                        ExecuteJs("parent.reset();");
                        return;
                    }
                }
            }

            // Only Description and Name are overwritten, so every other field keeps the value
            // loaded above.
            oInfo.Description = txtDescription.TextTrim.RemoveHtml();
            oInfo.Name = txtName.TextTrim.RemoveHtml();
            
            SubmitAlertAndParReset(oContentWorkFlowManage.Save(oInfo));
        }
        #endregion

        #endregion
    }
}
