/*
 * Adds or edits a node group, which is a name plus a text list of node ids. LoadBase records the
 * request id in view state. When a group with that id exists, LoadBase fills the two text boxes
 * and caches the group under "model". On submit, a positive id reuses the cached group or reloads
 * it if the cache is empty; otherwise a new group is built, so one Save call covers both insert
 * and update. Results go through SubmitAlertAndParReset. A group that has vanished triggers
 * parent.reset() in the enclosing frame.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Qualatec.Base;
using Qualatec.Base.Common;
using Qualatec.Base.Control;
using Qualatec.CMS.Model;
using Qualatec.CMS.Business;
using Qualatec.CMS.Web.UI;

namespace Qualatec.CMS.Web.Admin
{
    public class NodeGroup_save : BaseAdmin
    {
        protected HtmlHead Head1;
        protected HtmlForm Form1;
        protected TextBox txtName;
        protected TextBox txtNodeids;
        protected Button btnSubmit;

        protected bool m_IsAdd = true;
        protected int m_id = 0;
        private NodeGroupManage oNodeGroupManage = new NodeGroupManage();
        protected override void SubPageInit()
        {
            m_SubPagePermission = Plugin.PermissionKeys.PermissionEnum.CanNodeChange;
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                LoadBase();
            }
            LoadData();
        }

        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            string strErrTmp = "分组名";
            if (!Common.PageAssist.CheckForm(txtName, ref strErrTmp))
            {
                Alert(strErrTmp);
                return;
            }
       
            NodeGroupInfo info = new NodeGroupInfo();
            // An id of 0 or a non-numeric id means add. The fresh NodeGroupInfo is saved with only
            // its name and node ids set.
            int.TryParse(GetRequestViewState("id"), out m_id);
            if (m_id > 0)
            {
                // Prefers the copy cached at first load, so properties not on this form keep the
                // values they were loaded with.
                if (GetPageViewState("model") != null)
                {
                    info = (NodeGroupInfo)GetPageViewState("model");
                }
                else
                {
                    info = oNodeGroupManage.GetInfoById(m_id);
                    if (info == null)
                    {
                        info = new NodeGroupInfo();
                        Alert("要修改的信息不存在了");
                        ExecuteJs("parent.reset();");
                        return;
                    }
                }

            }
          
            info.Name = txtName.Text.Trim();
            // Stored as typed apart from trimming, and the id list is not checked for format here.
            info.Nodeids = txtNodeids.Text.Trim();
   
            SubmitAlertAndParReset(oNodeGroupManage.Save(info));
        }
        public void LoadBase()
        {
            int.TryParse(InitRequestViewState("id"), out m_id);
            // Also called for id 0; a null result leaves the page in add mode.
            NodeGroupInfo info = oNodeGroupManage.GetInfoById(m_id);
            if (info != null)
            {
                txtName.Text = info.Name;
                txtNodeids.Text = info.Nodeids;
                InitPageViewState("model", info);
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
        protected string m_linkStr = "";

    }
}
