/*
 * Lists content click-log records for administrators. The list can be filtered by node, keywords,
 * publish-date range, elite and top weight, and adding user, then sorted and paged. The filters
 * travel only in the query string. The search handler reads the form, builds a URL and redirects.
 * On the following non-postback request, LoadBase reads the parameters back into the controls,
 * turns them into a SQL WHERE fragment and asks the click-log access object for one page of rows.
 */
using System;
using System.Web.UI;
using Qualatec.Base.Common;
using Qualatec.CMS.Business;
using Qualatec.CMS.Common;
using Qualatec.CMS.Plugin;
using static Qualatec.CMS.Plugin.PermissionKeys;
using Qualatec.CMS.Web.Controls;
using Qualatec.CMS.Web.UI;

namespace Qualatec.CMS.Web.Admin
{
    public class ContentClick_list : BaseAdmin
    {
        protected Qualatec.Base.Control.TextBox txtKeyWords;
        protected Qualatec.Base.Control.LinkButton lbtToday;
        protected Qualatec.Base.Control.TextBox txtStartTime;
        protected Qualatec.Base.Control.TextBox txtEndTime;
        protected Qualatec.Base.Control.TextBox txtEliteWeight;
        protected Qualatec.Base.Control.TextBox txtTopWeight;
        protected Qualatec.Base.Control.DropDownList ddlAddUser;
        protected Qualatec.Base.Control.Button btSearch;
        protected Qualatec.Base.Control.Repeater rptList;
        protected UC_Pager PagerGet1;
        protected Qualatec.Base.Control.DropDownList ddlSort;
        protected Qualatec.Base.Control.Button btnSort;
        protected UC_Pager Pager;
        protected Qualatec.Base.Control.Button btnShow;
        protected Qualatec.Base.Control.TextBox txtPageSize;
        /// <summary>
        /// Heading text; LoadBase replaces it, then appends the selected node's name or an
        /// all-nodes label.
        /// </summary>
        protected string m_title = "列表";
        protected IContentClickLog mIContentClickLog = ILogAccess.GetContentClickInstance();
        /// <summary>
        /// Node filter from the Nodeid parameter; only LoadBase sets it, so it stays 0 on
        /// postbacks.
        /// </summary>
        protected int mintNodeID = 0;

        protected System.Web.UI.HtmlControls.HtmlForm Form2;
        protected override void SubPageInit()
        {
            // This page sets a plugin-specific extra permission key instead of a PermissionEnum
            // value.
            m_strPagePermissionExtraKey = "Plugin_contentclick";
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                LoadBase();
                // The node-specific permission check runs only after LoadBase has parsed Nodeid,
                // and only when a node was requested.
                if (mintNodeID > 0)
                {
                    AlertForNoPermission(CheckIsHavePermission(mintNodeID));
                }
            }
        }

        /// <summary>
        /// A search reloads the page through a redirect rather than rebinding in place, so every
        /// filter is carried in the URL and survives paging and refresh.
        /// </summary>
        protected void btSearch_Click(object sender, EventArgs e)
        {
            // When the sender is a WebForms LinkButton, the date range is set to today before the
            // URL is built, so that link searches the current day only.
            if (sender is System.Web.UI.WebControls.LinkButton)
            {
                txtStartTime.Text = System.DateTime.Now.ToString("yyyy-MM-dd");
                txtEndTime.Text = System.DateTime.Now.ToString("yyyy-MM-dd");
            }
            // For node 5, keywords "a b", user 0, sort index 1 and page size 20, the result is
            // ContentClick_list.aspx?Nodeid=5&KeyWords=a b&UserId=0&OrderByIndex=1&PageSize=20.
            string strUrl = "ContentClick_list.aspx?Nodeid=" + GetRequestViewState("Nodeid");
            if (!string.IsNullOrEmpty(txtKeyWords.Text))
            {
                strUrl += "&KeyWords=" + txtKeyWords.TextTrim;
            }
            // Dates are sent only as a pair; if only one box is filled, neither date is sent.
            if (!string.IsNullOrEmpty(txtStartTime.Text) && !string.IsNullOrEmpty(txtEndTime.Text))
            {
                strUrl += "&StartTime=" + txtStartTime.TextTrim + "&EndTime=" + txtEndTime.TextTrim;
            }
            if (!string.IsNullOrEmpty(txtEliteWeight.TextTrim))
            {
                strUrl += "&EliteWeight=" + txtEliteWeight.TextTrim;
            }
            if (!string.IsNullOrEmpty(txtTopWeight.TextTrim))
            {
                strUrl += "&TopWeight=" + txtTopWeight.TextTrim;
            }
            // User and sort index are always sent, even at their defaults, so LoadBase restores
            // them after every search.
            strUrl += "&UserId=" + ddlAddUser.SelectedValue;
            strUrl += "&OrderByIndex=" + ddlSort.SelectedIndex;
            int intPageSize = 0;
            // Page size is sent only when it parses to a positive number; otherwise the parameter
            // is absent and the box comes back empty.
            if (Int32.TryParse(txtPageSize.TextTrim, out intPageSize))
            {
                if (intPageSize > 0)
                {
                    strUrl += "&PageSize=" + intPageSize;
                }
            }
            // Passing true as endResponse ends this request, so nothing after the redirect runs.
            Response.Redirect(strUrl, true);
        }



        /// <summary>
        /// Runs only on the first request. It restores the filter controls from request parameters,
        /// fills the user and sort choices, builds the WHERE fragment from the controls, and binds
        /// one page of results plus the pager.
        /// </summary>
        public void LoadBase()
        {
            // The first read of each parameter goes through InitRequestViewState; later reads of
            // the same name use GetRequestViewState.
            mintNodeID = TypeHelper.ParseInt(InitRequestViewState("Nodeid"));
            m_title = "信息列表";
            if (!string.IsNullOrEmpty(InitRequestViewState("KeyWords")))
            {
                txtKeyWords.Text = GetRequestViewState("KeyWords");
            }
            // Start and end are restored only together, matching how btSearch_Click sends them.
            if (!string.IsNullOrEmpty(InitRequestViewState("StartTime")) && !string.IsNullOrEmpty(InitRequestViewState("EndTime")))
            {
                txtStartTime.Text = InitRequestViewState("StartTime");
                txtEndTime.Text = InitRequestViewState("EndTime");
            }
            if (!string.IsNullOrEmpty(InitRequestViewState("EliteWeight")))
            {
                txtEliteWeight.Text = GetRequestViewState("EliteWeight");
            }
            if (!string.IsNullOrEmpty(InitRequestViewState("TopWeight")))
            {
                txtTopWeight.Text = GetRequestViewState("TopWeight");
            }

            // The "all users" entry has value 0, which the user filter below treats as no
            // restriction. The saved UserId is selected only after the list is filled, because
            // SelectedValue needs a matching item.
            ddlAddUser.Items.Clear();
            ddlAddUser.Items.Add(new System.Web.UI.WebControls.ListItem("全部用户", "0"));
            foreach (UserManage.AdminUserInfo item in IAdminUserAccess.GetInstance().GetUserListByCondition(0, "", ""))
            {
                ddlAddUser.Items.Add(new System.Web.UI.WebControls.ListItem(item.Name, item.UserBaseId.ToString()));
            }
            if (!string.IsNullOrEmpty(InitRequestViewState("UserId")))
            {
                ddlAddUser.SelectedValue = GetRequestViewState("UserId");
            }

            int intOrderByIndex;
            if (!string.IsNullOrEmpty(InitRequestViewState("OrderByIndex")))
            {
                intOrderByIndex = TypeHelper.ParseInt(GetRequestViewState("OrderByIndex"));
                // Sort indexes outside 0 to 2 are ignored, and the dropdown keeps its default.
                if (intOrderByIndex >= 0 && intOrderByIndex <= 2)
                {
                    ddlSort.SelectedIndex = intOrderByIndex;
                }
            }
            int intPageSize;
            if (!string.IsNullOrEmpty(InitRequestViewState("PageSize")))
            {
                intPageSize = TypeHelper.ParseInt(GetRequestViewState("PageSize"));
                if (intPageSize > 0)
                {
                    txtPageSize.Text = intPageSize.ToString();
                }
            }

            // A missing or non-positive page number falls back to page 1.
            if (!string.IsNullOrEmpty(InitRequestViewState("page")))
            {
                if (TypeHelper.ParseInt(GetRequestViewState("page")) <= 0)
                    ViewState["page"] = 1;
            }
            else
                ViewState["page"] = 1;

            string strWhere = string.Empty;
            #region NodeId
            // The node filter covers the nodes returned for this parent plus the node itself:
            // children 7 and 9 of node 5 give [NodeId] in ( 7,9,5 ). If that list is empty,
            // neither the filter nor the node name in the title is added.
            string strNodeAll = string.Empty;
            if (mintNodeID > 0)
            {
                foreach (Model.NodeInfo node in new NodeManage().GetNodeListByParentID(mintNodeID))
                {
                    strNodeAll += node.NodeId + ",";
                }
                if (!string.IsNullOrEmpty(strNodeAll))
                {
                    strNodeAll += mintNodeID;
                    strWhere += " AND [NodeId] in ( " + strNodeAll + " ) ";

                    m_title += "  -> " + new NodeManage().GetInfoById(mintNodeID).Name;
                }
            }
            else
            {
                m_title += "  ->  全部结点";
            }
            #endregion

            #region KeyWord
            // Keywords pass through SQLFilter and are split on single spaces, skipping the empty
            // pieces left by repeated spaces. The words are ORed as ContentName substrings inside
            // one AND group, so "news  sport" yields AND ( [ContentName] like '%news%' OR
            // [ContentName] like '%sport%' ). The group opens only at the first real word and
            // closes only if it was opened.
            if (txtKeyWords.TextTrim.Length > 0)
            {
                bool blnUseWhere = false;
                //分解字符串 用空格分开
                foreach (string strTemp in txtKeyWords.TextTrim.SQLFilter().Split(' '))
                {
                    if (!string.IsNullOrEmpty(strTemp))
                    {
                        if (!blnUseWhere)
                        {
                            strWhere += " AND ( ";
                            strWhere += "       [ContentName] like '%" + strTemp + "%' ";
                            blnUseWhere = true;
                        }
                        else
                        {
                            strWhere += "       OR [ContentName]  like '%" + strTemp + "%' ";
                        }
                    }
                }
                if (blnUseWhere)
                {
                    strWhere += "             )   ";
                }
            }
            #endregion

            #region StartTime EndTime
            // An unparseable date becomes today. The range covers whole days, from 00:00:00 on the
            // start date to 23:59:59 on the end date, written as year-month-day without zero
            // padding.
            if (!string.IsNullOrEmpty(txtStartTime.Text) && !string.IsNullOrEmpty(txtStartTime.Text))
            {
                DateTime dtmStart;
                if (!DateTime.TryParse(txtStartTime.TextTrim, out dtmStart))
                {
                    dtmStart = DateTime.Now;
                }
                DateTime dtmEnd;
                if (!DateTime.TryParse(txtEndTime.TextTrim, out dtmEnd))
                {
                    dtmEnd = DateTime.Now;
                }
                strWhere += " AND [PubTime] >= '" + dtmStart.Year + "-" + dtmStart.Month + "-" + dtmStart.Day + " 00:00:00' " +
                            " AND  [PubTime] <= '" + dtmEnd.Year + "-" + dtmEnd.Month + "-" + dtmEnd.Day + " 23:59:59' ";
            }
            #endregion

            // Zero, negative or non-numeric weights add no condition; a positive value must match
            // exactly.
            if (!string.IsNullOrEmpty(txtEliteWeight.Text))
            {
                int _EliteWeight = 0;
                int.TryParse(txtEliteWeight.Text, out _EliteWeight);
                if (_EliteWeight > 0)
                    strWhere += " AND [EliteWeight] = " + _EliteWeight + "  ";
            }
            if (!string.IsNullOrEmpty(txtTopWeight.Text))
            {
                int _TopWeight = 0;
                int.TryParse(txtTopWeight.Text, out _TopWeight);
                if (_TopWeight > 0)
                    strWhere += " AND [TopWeight] = " + _TopWeight + "  ";
            }

            // A user id above 0 limits rows to content added by that user; "all users" (0) adds
            // nothing.
            if (StringExtension.ToInt(ddlAddUser.SelectedValue) > 0)
            {
                strWhere += " AND  [AddUserId] = " + ddlAddUser.SelectedValue;
            }


            int intRecordCount;
            // Page number and page size are parsed from text. The sort dropdown's value, not its
            // index, is passed as the ordering.
            using (System.Data.DataSet ds = mIContentClickLog.GetListByPager(TypeHelper.ParseInt(GetRequestViewState("page")),
                                                                         TypeHelper.ParseInt(txtPageSize.Text),
                                                                         strWhere,
                                                                         ddlSort.SelectedValue,
                                                                         out intRecordCount))
            {
                // With no rows the method returns early, so the repeater is not bound and the
                // pager is left unconfigured.
                if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    rptList.DataSource = ds.Tables[0];
                    rptList.DataBind();
                }
                else
                    return;
            }
            // The pager uses the same page size as the query and the total count returned by
            // GetListByPager.
            Pager.PageSize = TypeHelper.ParseInt(txtPageSize.Text);
            Pager.ShowRecordCount = true;
            Pager.ShowPageSize = true;
            Pager.ShowCurrentPage = true;
            Pager.RecordCount = intRecordCount;
        }
    }
}
