/*
 * Lists the content items of one node for the admin, filtered by publish state, a single content
 * id, one publishing day and search keywords. Page_Load reads every filter from the request or
 * view state on each request, but only the first load fills the controls (LoadBase) and binds the
 * list (BindData). BindData turns the filters into SQL fragments, joins them with the node
 * condition, and asks ContentManage for one page of rows plus the total count for the pager. The
 * display fields of the node's model drive both the header repeater and a nested repeater inside
 * each row.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Qualatec.CMS.Config;
using Qualatec.CMS.Common;
using Qualatec.CMS.Business;
using Qualatec.CMS.Model;
using Qualatec.Base;
using Qualatec.Base.Common;
using static Qualatec.CMS.Plugin.PermissionKeys;
using static Qualatec.CMS.Plugin.LogKeys;
using Qualatec.Base.Control;
using Qualatec.CMS.Publish;
namespace Qualatec.CMS.Web.Admin {
    public class content_list : Qualatec.CMS.Web.UI.BaseAdmin {
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.DropDownList ddlPublishStatus;
        protected Qualatec.Base.Control.TextBox txtPubTime;
        protected System.Web.UI.HtmlControls.HtmlInputText SearchKeywords;
        protected Qualatec.Base.Control.Repeater repTitleList;
        protected Qualatec.Base.Control.Repeater rptList;
        protected Qualatec.Base.Control.TextBox txtDate;
        protected Qualatec.Base.Control.DropDownList ddlHour;
        protected Qualatec.Base.Control.DropDownList ddlMinute;
        protected Qualatec.Base.Control.DropDownList ddlSecond;
        protected Qualatec.CMS.Web.Controls.UC_Pager Pager;
        protected bool m_IsAdd = true;
        protected int m_intNodeId = 0;
        protected string m_strNodeName = string.Empty;
        protected NodeInfo m_NodeInfo = new NodeInfo();
        protected NodeManage m_NodeManage = new NodeManage();
        protected ContentManage m_ContentManage = new ContentManage();
        protected string m_strAction = string.Empty;
        protected int m_intRecordCount = 0;
        private List<ModelFieldInfo> TitleList = null;
        /// <summary>
        /// Built in LoadBase as a comma-led list: fields Title and Author give ",Title,Author".
        /// </summary>
        private string strListFields = string.Empty;
        private int m_intPubStatus = 0;
        protected int m_intContentId = 0;
        /// <summary>
        /// Holds the row currently being bound so the markup can read its columns; BindData resets
        /// it to null once binding ends.
        /// </summary>
        protected DataRowView dataRowView = null;
        protected string m_strDateTime = string.Empty;
        protected string m_strKeyWords = string.Empty;
        protected override void SubPageInit() {
            this.m_SubPagePermission = PermissionEnum.NodeContentModel;
        }
        protected void Page_Load(object sender, EventArgs e) {
            this.m_intNodeId = TypeHelper.ParseInt(this.InitRequestViewState("nodeid"));
            this.m_strAction = this.InitRequestViewState("ac");
            // A missing state falls back to 100, which matches neither publish state, so BindData
            // then shows every item with PubStatus >= 0.
            this.m_intPubStatus = TypeHelper.ParseInt(this.InitRequestViewState("state"), 100);
            this.m_intContentId = TypeHelper.ParseInt(this.InitRequestViewState("contentid"));
            this.m_strDateTime = this.InitRequestViewState("Date");
            this.m_strKeyWords = this.InitRequestViewState("Keywords");
            if (!IsPostBack) {
                this.LoadBase();
                this.BindData();
            }
        }
        protected void rptList_ItemDataBound(object sender, RepeaterItemEventArgs e) {
            // Runs once per row: the nested rptFieldList gets the same field list as the header
            // repeater, so each row yields one cell per header column, in the same order.
            dataRowView = ((DataRowView)e.Item.DataItem);
            System.Web.UI.WebControls.Repeater rpt = (System.Web.UI.WebControls.Repeater)e.Item.FindControl("rptFieldList");
            if (rpt != null) {
                rpt.DataSource = repTitleList.DataSource;
                rpt.DataBind();
            }
        }
        public void LoadBase() {
            this.ddlPublishStatus.Items.Clear();
            this.ddlPublishStatus.Items.Add(new ListItem("查看所有文章", ""));
            // Option values are the numeric values of the PublishState members, the same numbers
            // BindData compares m_intPubStatus against.
            this.ddlPublishStatus.Items.Add(new ListItem("查看所有未发布文章", PublishState.UnPublished.GetHashCode().ToString()));
            this.ddlPublishStatus.Items.Add(new ListItem("查看所有已发布文章", PublishState.Published.GetHashCode().ToString()));

            if (!TypeHelper.IsEmpty(m_strDateTime)) this.txtPubTime.Text = m_strDateTime;
            if (!TypeHelper.IsEmpty(m_strKeyWords)) this.SearchKeywords.Value = m_strKeyWords;

            DateTime dtNow = DateTime.Now;
            this.txtDate.Text = dtNow.ToString("yyyy-MM-dd");
            this.ddlHour.Items.Clear();
            for (int i = 0; i < 24; i++) {
                // Text is zero-padded but the value is not: hour 7 shows as 07 with value 7, which
                // is why the selection below uses the unpadded Hour.ToString().
                string Minute = i < 10 ? "0" + i.ToString() : i.ToString();
                this.ddlHour.Items.Add(new ListItem(Minute, i.ToString()));
            }

            this.ddlHour.SelectedValue = dtNow.Hour.ToString();

            this.ddlMinute.Items.Clear();
            for (int i = 0; i < 60; i++) {
                string Minute = i < 10 ? "0" + i.ToString() : i.ToString();
                this.ddlMinute.Items.Add(new ListItem(Minute, i.ToString()));
            }
            this.ddlMinute.SelectedValue = dtNow.Minute.ToString();

            this.ddlSecond.Items.Clear();
            for (int i = 0; i < 60; i++) {
                string Minute = i < 10 ? "0" + i.ToString() : i.ToString();
                this.ddlSecond.Items.Add(new ListItem(Minute, i.ToString()));
            }
            this.ddlSecond.SelectedValue = dtNow.Second.ToString();
            TitleList = new ModelFieldManage().GetTableFieldListDisplayListByNodeId(m_intNodeId);
            this.repTitleList.DataSource = TitleList;
            this.repTitleList.DataBind();
            // The null check leaves strListFields empty when no field list comes back.
            if (TitleList != null) {
                foreach (ModelFieldInfo model in TitleList) {
                    strListFields = strListFields + "," + model.FieldName;
                }
            }
        }

        public void BindData() {
            // The assignment inside the condition loads m_NodeInfo; with no positive node id, no
            // node found, or a node whose NodeId is not positive, nothing is bound and
            // m_strNodeName stays empty.
            if (m_intNodeId > 0 && (m_NodeInfo = this.m_NodeManage.GetInfoById(m_intNodeId)) != null && m_NodeInfo.NodeId > 0) {
                m_strNodeName = "[" + m_NodeInfo.Name + "]";
                // Page size comes from the offset query value, defaults to AdminContentPageNum and
                // is capped at PubPageListMax; with a cap of 100, offset=500 gives 100.
                this.Pager.PageSize = RequestHelper.RequestInt("offset", SYSConfig.AdminContentPageNum);
                if (this.Pager.PageSize > SYSConfig.PubPageListMax) {
                    this.Pager.PageSize = SYSConfig.PubPageListMax;
                }
                string strPublishConditon = string.Empty, strContenId = string.Empty, strDate = string.Empty, strKeyWords = string.Empty;
                // Only the two known publish states filter on PubStatus; any other value, such as
                // the default 100, keeps every row with PubStatus >= 0.
                switch (m_intPubStatus) {
                    case (int)PublishState.UnPublished:
                    case (int)PublishState.Published:
                        strPublishConditon = " and PubStatus=" + m_intPubStatus;
                        break;
                    default:
                        strPublishConditon = " and PubStatus >=0 ";
                        break;
                }
                if (m_intContentId > 0) {
                    strContenId = " and ContentId=" + m_intContentId + " ";
                }
                if (!TypeHelper.IsEmpty(m_strDateTime)) {
                    DateTime dt = TypeHelper.ParseDateTime(m_strDateTime);
                    if (dt != GeneralData.NullDateTime) {
                        // Covers one whole day: a parsed day D matches PubTime from D inclusive up
                        // to D plus one day exclusive, while an unparsable value yields
                        // NullDateTime and adds no date condition.
                        strDate = " and PubTime>='" + dt.ToString() + "' and PubTime <'" + dt.AddDays(1).ToString() + "' ";
                    }
                }
                if (!TypeHelper.IsEmpty(m_strKeyWords)) {
                    strKeyWords = m_ContentManage.GetExtendIdBySearchKeySQL(m_strKeyWords, m_intNodeId);
                    // A subquery of the matching ExtendIds, so keywords that match nothing list
                    // nothing; it is empty, and adds no condition, only when the node's model has
                    // no searchable text field.
                    if (!TypeHelper.IsEmpty(strKeyWords)) {
                        strKeyWords = " and ExtendId in (" + strKeyWords + ")";
                    }
                }
                // Catches a zero or negative offset, which the cap above lets through: offset=-5
                // ends up as AdminContentPageNum.
                if (this.Pager.PageSize <= 0) {
                    this.Pager.PageSize = SYSConfig.AdminContentPageNum;
                }
                // Each fragment starts with " and ", so their order does not matter. Rows sort by
                // publish state, top weight, publish time and display order, all descending, and
                // the total matching count comes back through m_intRecordCount for the pager.
                this.rptList.DataSource = new ContentManage().GetContentListByPager(m_intNodeId, this.Pager.CurrentPage, this.Pager.PageSize,
                    strContenId + strPublishConditon + "  and NodeId=" + m_intNodeId + strDate + strKeyWords, " PubStatus desc,TopWeight desc,PubTime desc,DisplayOrder desc ", out m_intRecordCount);
                this.rptList.DataBind();
                dataRowView = null;
                this.Pager.ShowRecordCount = true;
                this.Pager.ShowPageSize = true;
                this.Pager.ShowCurrentPage = true;
                this.Pager.RecordCount = this.m_intRecordCount;
            }
        }
    }
}
