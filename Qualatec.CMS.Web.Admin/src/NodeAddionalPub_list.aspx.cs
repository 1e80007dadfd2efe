/*
 * Lists the additional publish entries of one node, named by the "nodeid" query value, and deletes
 * them one at a time. Page_Load stops with an alert when the node id is not positive, checks the
 * user's permission on that node, and binds the list on first load. A delete removes the entry's
 * published file before the record and then rebinds the list.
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
    /// 结点附加发布管理-列表
    /// </summary>
    public partial class NodeAddionalPub_list : BaseAdmin
    {
        #region 属性
        protected string m_strTitle = "结点附加发布管理";
        protected int m_intNodeId = 0;
        private NodeAddionalPubManage oNodeAddionalPubManage = new NodeAddionalPubManage();
        #endregion

        #region 页面逻辑

        protected override void SubPageInit()
        {
            m_SubPagePermission = PermissionEnum.Add;
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            m_intNodeId = RequestHelper.RequestInt("nodeid", 0);
            if (m_intNodeId <= 0)
            {
                Alert("没有结点参数");
                return;
            }
            //必有结点权限
            if(m_intNodeId>0)AlertForNoPermission(CheckIsHavePermission(m_intNodeId));
            if (!IsPostBack)
            {
                LoadBase();
            }
        }
        #region 绑定页面内容
        /// <summary>
        /// 加载界面基本内容
        /// </summary>
        public void LoadBase()
        {
            // The node id is an int, so the condition text is built from a number; entries are
            // listed in ascending id order.
            rptList.DataSource = oNodeAddionalPubManage.GetListByCondition(0, " and NodeId=" + m_intNodeId, " NodeAddionalPubId asc");
            rptList.DataBind();
        }
        #endregion

        #region 按钮处理
        protected void lbtnDelete_Click(object sender, EventArgs e)
        {
            LinkButton oLinkButton = (LinkButton)sender;
            int id = 0;
            int.TryParse(oLinkButton.CommandArgument, out id);
            // The record is read first because the file path is derived from it and cannot be
            // found once the record is deleted.
            NodeAddionalPubInfo oInfo= oNodeAddionalPubManage.GetInfoById(id);
            if (oInfo != null)
            {
                FileUtil.DeleteFile(oNodeAddionalPubManage.GetPubInfoPSNPath(oInfo), true, "_");
            }
            // The delete runs even when no record was found, with the parsed id, which is 0 when
            // CommandArgument is not a number.
            SubmitAlertDelete(oNodeAddionalPubManage.DeleteInfoById(id));
            LoadBase();
        }

        #endregion

        #endregion
    }
}
