/*
 * Manages the content categories of one node on a single page: it lists them, adds new ones from
 * the inline form and deletes them row by row. The node id comes from the "nid" query value on
 * every request, and added categories are attached to that node. After each add or delete,
 * LoadBase clears the form, rebinds the list and reloads the node name, throwing an exception when
 * the node no longer exists.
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
    /// 结点信息分类管理-列表
    /// </summary>
    public partial class NodeContentSort_list : BaseAdmin
    {
        #region 属性
        protected string m_strTitle = "结点信息分类管理";
        private NodeContentSortManage oNodeContentSortManage = new NodeContentSortManage();
        protected int m_intNodeId = 0;
        protected string m_strNodeName = "";
        #endregion

        #region 页面逻辑

        protected override void SubPageInit()
        {
            m_SubPagePermission = PermissionEnum.Add;
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            // The id is read on every request rather than kept in view state, so postbacks depend
            // on nid still being in the request.
            m_intNodeId = RequestHelper.RequestInt("nid");
            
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
            // The row's CommandArgument carries the category id; a non-numeric value parses to 0
            // and is still passed to the delete.
            int.TryParse(oLinkButton.CommandArgument, out id);
            SubmitAlertDelete(oNodeContentSortManage.DeleteInfoById(id));
            LoadBase();
        }

        #endregion

        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            string strErr = "名称 、Key";
            // Because || stops early, the keyword is checked only when the name passes.
            if (!PageAssist.CheckForm(txtName, ref strErr) ||
                !PageAssist.CheckForm(txtKeyWord, ref strErr))
            {
                Alert(strErr);
                return;
            }

            NodeContentSortInfo oInfo = new NodeContentSortInfo();

            oInfo.KeyWord = txtKeyWord.TextTrim.RemoveHtml();
            oInfo.Name = txtName.TextTrim.RemoveHtml();
            oInfo.Description = txtDescription.TextTrim.RemoveHtml();
            oInfo.NodeId = m_intNodeId;
            // The current admin and the admin time are recorded as the creator of the new
            // category.
            oInfo.AddUserId = mUserBaseInfo.UserBaseId;
            oInfo.AddTime = GetAdminAddTime;

            SubmitAlert(oNodeContentSortManage.Save(oInfo));
            // LoadBase also empties the three inputs, so the next add starts from a blank form.
            LoadBase();
        }
        #region 绑定页面内容
        /// <summary>
        /// 加载界面基本内容
        /// </summary>
        public void LoadBase()
        {
            txtName.Text = "";
            txtKeyWord.Text = "";
            txtDescription.Text = "";
            
            rptList.DataSource = oNodeContentSortManage.GetListByCondition(0, " and NodeId=" + m_intNodeId, " NodeContentSortId asc");
            rptList.DataBind();
            NodeInfo oNodeInfo = new NodeManage().GetInfoById(m_intNodeId);

            // A missing node stops the page with an exception rather than an alert.
            if (oNodeInfo == null) throw new Exception("结点不存在了");

            m_strNodeName = oNodeInfo.Name;
            
        }
        #endregion

        #endregion
    }
}
