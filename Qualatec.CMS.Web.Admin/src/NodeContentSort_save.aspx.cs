/*
 * Edits one content category, or adds a new one to a node, depending on which query value is
 * present. With a positive "id", LoadBase loads the category, fills the form and caches it in view
 * state as "model". Otherwise a positive "nid" caches a new category bound to that node. In either
 * case the owning node must exist, or an exception ends the page. Submit copies the trimmed inputs
 * with HTML removed, plus the current user and time, onto the cached model and saves it, so NodeId
 * is never taken from the form.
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
    /// 结点信息分类管理-编辑
    /// </summary>
    public partial class NodeContentSort_save : BaseAdmin
    {
        #region 属性
        protected string m_strTitle = "结点信息分类管理";
        private NodeContentSortManage oNodeContentSortManage = new NodeContentSortManage();
        protected bool m_IsAdd = true;
        protected int m_intId = 0;
        /// <summary>
        /// 结点id
        /// </summary>
        protected int m_intNId = 0;
        protected string m_strNodeName = "";
        #endregion

        #region 页面逻辑

        protected override void SubPageInit()
        {
            m_SubPagePermission = PermissionEnum.Add;
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            // Both ids are read on every request, but only LoadBase on first load uses them to
            // choose between add and edit.
            m_intId = RequestHelper.RequestInt("id");
            m_intNId = RequestHelper.RequestInt("nid");
            
            if (!IsPostBack)
            {
                LoadBase();
            }
        }

        #region 按钮处理
        protected void lbtnDelete_Click(object sender, EventArgs e)
        {


            LinkButton oLinkButton = (LinkButton)sender;
            int id = 0;
            int.TryParse(oLinkButton.CommandArgument, out id);
            SubmitAlertDelete(oNodeContentSortManage.DeleteInfoById(id));
            LoadBase();
        }

        #endregion

        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            string strErr = "名称 、Key";
            if (!PageAssist.CheckForm(txtName, ref strErr) ||
                !PageAssist.CheckForm(txtKeyWord, ref strErr))
            {
                Alert(strErr);
                return;
            }

            // The model cached by LoadBase holds the node id and, for an edit, the stored fields
            // the form does not show.
            NodeContentSortInfo oInfo = (NodeContentSortInfo)GetPageViewState("model");

            oInfo.KeyWord = txtKeyWord.TextTrim.RemoveHtml();
            oInfo.Name = txtName.TextTrim.RemoveHtml();
            oInfo.Description = txtDescription.TextTrim.RemoveHtml();
            // AddUserId and AddTime are overwritten on edits as well as on adds.
            oInfo.AddUserId = mUserBaseInfo.UserBaseId;
            oInfo.AddTime = GetAdminAddTime;
            SubmitAlertAndParReset(oNodeContentSortManage.Save(oInfo));
        }
        #region 绑定页面内容
        /// <summary>
        /// 加载界面基本内容
        /// </summary>
        public void LoadBase()
        {
            NodeInfo oNodeInfo = null;
            NodeContentSortInfo oInfo = null;
            // id takes precedence: when both id and nid are given, nid is ignored.
            if (m_intId > 0)
            {
                m_IsAdd = false;
                oInfo = oNodeContentSortManage.GetInfoById(m_intId);
                // If the id finds no category, neither the model nor oNodeInfo is set, so the node
                // check below throws.
                if (oInfo != null)
                {
                    InitPageViewState("model", oInfo);
                    txtDescription.Text = oInfo.Description;
                    txtKeyWord.Text = oInfo.KeyWord;
                    txtName.Text = oInfo.Name;
                    oNodeInfo = new NodeManage().GetInfoById(oInfo.NodeId);
                }
            }
            else if (m_intNId > 0)
            {
                m_IsAdd = true;
                oNodeInfo = new NodeManage().GetInfoById(m_intNId);
                

                // The new model carries only NodeId; the remaining fields are filled in on submit.
                oInfo= new NodeContentSortInfo();
                oInfo.NodeId = m_intNId;
                InitPageViewState("model", oInfo);
            }

            // This is also reached when neither id nor nid is positive, because oNodeInfo then
            // stays null.
            if (oNodeInfo == null) throw new Exception("结点不存在了");

            m_strNodeName = oNodeInfo.Name;
            
        }
        #endregion

        #endregion
    }
}
