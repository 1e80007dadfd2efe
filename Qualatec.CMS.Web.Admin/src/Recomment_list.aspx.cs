/*
 * Lists comments in a paged repeater for one section, or for all sections when no section id is
 * given. The list can be filtered by content id and by a range of added times, and an admin can
 * delete a comment. On first load the nodeid and id query values are taken through
 * InitRequestViewState; later requests read nodeid back with GetRequestViewState in both LoadData
 * and LoadBase. Search and delete both rebuild the list through LoadBase and then reload the
 * pager.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Qualatec.CMS.Model;
using Qualatec.Base.Common;
using Qualatec.CMS.Plugin;
using Qualatec.CMS.Config;
using static Qualatec.CMS.Plugin.LogKeys;
namespace Qualatec.CMS.Web.Admin
{
    public partial class Recomment_list : Web.UI.BaseAdmin
    {
        #region 参数
        protected string m_title = "评论列表";
        protected int intNodeid = 0;
        protected int intContentID = 0;
        protected int m_intRecordCount = 0;
        protected Business.RecomManage mRecomManage = new Qualatec.CMS.Business.RecomManage();
        protected Business.RecomContentManage mRecomContentManage = new Qualatec.CMS.Business.RecomContentManage();

        protected string m_ConfigTypeKey = SYSConfig.RecVar;
        #endregion
        #region 子页面初始化方法InitPage
        /// <summary>
        /// 子页面初始化方法InitPage，用于重载父类的InitPage方法
        /// </summary>
        protected override void SubPageInit()
        {
            // Sets m_strPagePermissionExtraKey for this page.
            m_strPagePermissionExtraKey = "Plugin_comment";
        }
        #endregion
        #region Page_Load加载事件
        /// <summary>
        /// Page_Load加载事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, System.EventArgs e)
        {
            if (!IsPostBack)
            {
                // TryParse leaves 0 on missing or invalid input. With a section id of 0, the
                // permission check below is skipped and the query is not limited to one section.
                int.TryParse(InitRequestViewState("nodeid"), out intNodeid);
                int.TryParse(InitRequestViewState("id"), out intContentID);
                if (intNodeid > 0)
                    AlertForNoPermission(CheckIsHavePermission(intNodeid));

                if (intContentID > 0)
                {
                    // Fills the content-id filter from the query id, so the first listing is
                    // already filtered to that content.
                    txtContentid.Text = intContentID.ToString();
                }
                LoadBase();
            }
            // LoadData runs on postbacks as well, because m_title starts again from its initial
            // value on every request. Example: a section named News gives "评论列表 -> News".
            LoadData();
        }
        #endregion
        #region LoadData加载标题
        protected void LoadData()
        {
            int.TryParse(GetRequestViewState("nodeid"), out  intNodeid);
            Model.NodeInfo oItem = new Business.NodeManage().GetInfoById(intNodeid);
            if (oItem != null)
            {
                m_title = m_title + " -> " + oItem.Name;
            }
            else
            {
                m_title += " -> 所有评论";
            }
        }
        #endregion
        #region lbtnDelete_Click 操作删除
        /// <summary>
        /// lbtnDelete_Click 操作删除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void lbtnDelete_Click(object sender, System.EventArgs e)
        {
            LinkButton btn = (LinkButton)sender;
            int intId = 0;
            int.TryParse(btn.CommandArgument, out intId);
            // The comment-content record with the same id is deleted first, then the comment
            // itself. Only the second result is passed to SubmitAlertDelete, and the log entry is
            // written either way.
            mRecomContentManage.DeleteInfoById(intId);
            SubmitAlertDelete(mRecomManage.DeleteInfoById(intId));
            SaveLog(OperObject.RecomManage, OperResult.Delete, m_ConfigTypeKey + ":" + intId);

            //加载基础数据，执行绑定列表
            LoadBase();
            Pager.Page_ReLoad();
        }
        #endregion
        #region btSearch_Click 操作查询
        protected void btSearch_Click(object sender, EventArgs e)
        {
            LoadBase();
            Pager.Page_ReLoad();
        }
        #endregion
        #region LoadBase 加载基础数据
        /// <summary>
        /// LoadBase 加载基础数据
        /// </summary>
        public void LoadBase()
        {
            int.TryParse(GetRequestViewState("nodeid"), out intNodeid);

            // A pager with no page size falls back to the configured admin page size.
            if (Pager.PageSize <= 0)
            {
                Pager.PageSize = SYSConfig.AdminContentPageNum;
            }
            // The admin's enabled section ids restrict the query unless they are "all" or empty,
            // in which case the unrestricted overload is used.
            string strIds = m_IAdminUser.GetEnabledNodeIds();
            if (strIds == "all" || TypeHelper.IsEmpty(strIds))
                rptList.DataSource = mRecomManage.GetRecommentDT(intNodeid, Pager.CurrentPage, Pager.PageSize, out m_intRecordCount, TypeHelper.ParseInt(txtContentid.Text.Trim()), TypeHelper.ParseDateTime(txtAddTimeBegin.Text.Trim()), TypeHelper.ParseDateTime(txtAddTimeEnd.Text.Trim()));
            else
                rptList.DataSource = mRecomManage.GetRecommentDT(intNodeid, Pager.CurrentPage, Pager.PageSize, out m_intRecordCount, TypeHelper.ParseInt(txtContentid.Text.Trim()), TypeHelper.ParseDateTime(txtAddTimeBegin.Text.Trim()), TypeHelper.ParseDateTime(txtAddTimeEnd.Text.Trim()), strIds);

            Pager.ShowRecordCount = true;
            Pager.ShowPageSize = true;
            Pager.ShowCurrentPage = true;
            Pager.RecordCount = m_intRecordCount;/*根据情况设置总数来自动计算总页数，如果不设置则会检查DataSource绑定的DataTable总数*/
            rptList.DataBind();
        }
        #endregion
    }
}
