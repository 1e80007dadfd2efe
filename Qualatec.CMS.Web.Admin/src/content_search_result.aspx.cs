/*
 * Lists a node's content items with paging, filtered by publish status, day and keyword. Page_Load
 * reads the filters from the query string and loads the node's list-display fields into TitleList
 * and strListFields on every request. LoadBase uses those fields for the header repeater, BindData
 * for the paged query, and BindContentTableData to build one item's cells. Changing the status
 * dropdown rebinds with the new status.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace Qualatec.CMS.Web.Admin
{
    public partial class content_search_result : UI.BaseAdmin
    {
        protected bool m_IsAdd = true;
        protected int m_intNodeId = 0;
        protected int m_intId = 0;
        protected string m_strParentName = "";
        protected string m_strNodeName = "";
        protected CMS.Model.NodeInfo m_NodeInfo = new Qualatec.CMS.Model.NodeInfo();
        protected CMS.Business.NodeManage m_NodeManage = new Qualatec.CMS.Business.NodeManage();
        protected CMS.Business.ContentManage m_ContentManage = new Qualatec.CMS.Business.ContentManage();
        protected string m_strAction = "";
        protected int m_intRecordCount = 0;
        /// <summary>
        /// Replaced on each BindContentTableData call; holds only the latest item's row.
        /// </summary>
        System.Data.DataSet ds = new System.Data.DataSet();
        /// <summary>
        /// The order of this list sets both the header order and the cell order.
        /// </summary>
        System.Collections.Generic.List<Qualatec.CMS.Model.ModelFieldInfo> TitleList = new System.Collections.Generic.List<Qualatec.CMS.Model.ModelFieldInfo>();
        /// <summary>
        /// Comma-prefixed field list, e.g. fields Title and Author give ",Title,Author".
        /// </summary>
        string strListFields = "";
        /// <summary>
        /// 100 means every status; only 0 and 1 narrow the query.
        /// </summary>
        private int m_intPubStatus = 0;
        private string m_strSearchDate = "";
        private string m_strSearchKey = "";


        protected override void SubPageInit()
        {
            m_SubPagePermission = Qualatec.CMS.Plugin.PermissionKeys.PermissionEnum.ChangePublishStatus;
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            m_intNodeId = Qualatec.Base.Common.RequestHelper.RequestInt("nodeid");
            m_strAction = Qualatec.Base.Common.RequestHelper.RequestString("ac");
            m_intPubStatus = Qualatec.Base.Common.RequestHelper.RequestInt("state", 100);
            m_strSearchDate = Qualatec.Base.Common.RequestHelper.RequestString("Date");
            // Single quotes are removed before the keyword is used for lookup.
            m_strSearchKey = Qualatec.Base.Common.RequestHelper.RequestString("Keywords").Replace("'", "");
            TitleList = new CMS.Business.ModelFieldManage().GetTableFieldListDisplayListByNodeId(m_intNodeId);
            for (int i = 0; i < TitleList.Count; i++)
            {
                strListFields = strListFields + "," + TitleList[i].FieldName;
            }
            if (!IsPostBack)
            {
                LoadBase();
                BindData();
            }
        }
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
        }
        protected void ddlPublishStatus_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The "view all" item has an empty value, which fails to parse and falls back to 100.
            if (!int.TryParse(ddlPublishStatus.SelectedValue, out m_intPubStatus))
            {
                m_intPubStatus = 100;
            }
            BindData();
        }
        public void LoadBase()
        {
            this.ddlPublishStatus.Items.Clear();
            // The first item's empty value stands for every status; the other two carry the enum
            // numbers.
            this.ddlPublishStatus.Items.Add(new ListItem("查看所有文章", ""));
            this.ddlPublishStatus.Items.Add(new ListItem("查看所有未发布文章", ((int)(CMS.Common.AttributeType.EnumPublishStatus.Not_published)).ToString()));
            this.ddlPublishStatus.Items.Add(new ListItem("查看所有已发布文章", ((int)(CMS.Common.AttributeType.EnumPublishStatus.Published)).ToString()));

            DateTime dtToday = DateTime.Now;
            txtDate.Text = dtToday.ToString("yyyy-MM-dd");

            // Value is unpadded and text is padded, so the current hour, e.g. "9", selects the
            // item shown as "09".
            ddlHour.Items.Clear();
            for (int i = 0; i < 24; i++)
            {
                string strValue = i < 10 ? "0" + i.ToString() : i.ToString();
                ddlHour.Items.Add(new ListItem(strValue, i.ToString()));
            }
            ddlHour.SelectedValue = dtToday.Hour.ToString();
            ddlMinute.Items.Clear();
            for (int i = 0; i < 60; i++)
            {
                string strValue = i < 10 ? "0" + i.ToString() : i.ToString();
                ddlMinute.Items.Add(new ListItem(strValue, i.ToString()));
            }
            ddlMinute.SelectedValue = dtToday.Minute.ToString();
            ddlSecond.Items.Clear();
            for (int i = 0; i < 60; i++)
            {
                string strValue = i < 10 ? "0" + i.ToString() : i.ToString();
                ddlSecond.Items.Add(new ListItem(strValue, i.ToString()));
            }
            ddlSecond.SelectedValue = dtToday.Second.ToString();

            repTitleList.DataSource = TitleList;
            repTitleList.DataBind();
        }
        public void BindData()
        {
            // Nothing is bound when nodeid is 0 or missing, or when the node isn't found.
            if (m_intNodeId > 0)
            {
                string strDate = "";
                string strKeyWords = "";
                m_NodeInfo = m_NodeManage.GetInfoById(m_intNodeId);
                if (m_NodeInfo != null)
                {
                    m_strNodeName = "[" + m_NodeInfo.Name + "]";
                    Pager.PageSize = Qualatec.Base.Common.RequestHelper.RequestInt("offset", Qualatec.CMS.Config.SYSConfig.AdminContentPageNum);
                    // "offset" sets the page size, capped at PubPageListMax, e.g. offset=500 with
                    // a max of 100 gives 100.
                    if (Pager.PageSize > Qualatec.CMS.Config.SYSConfig.PubPageListMax)
                    {
                        Pager.PageSize = Qualatec.CMS.Config.SYSConfig.PubPageListMax;
                    }

                    string strState = "";
                    // 0 and 1 filter exactly; any other value, including the default 100, keeps
                    // all rows with PubStatus >= 0.
                    switch (m_intPubStatus)
                    {
                        case 0:
                        case 1:
                            strState = " and PubStatus=" + m_intPubStatus;
                            break;
                        default:
                            strState = " and PubStatus >=0 ";
                            break;
                    }
                    if (m_strSearchDate != "")
                    {
                        try
                        {
                            DateTime dtSear = Convert.ToDateTime(m_strSearchDate);

                            // Covers one day from the parsed moment up to 24 hours later, written
                            // with DateTime.ToString in the current culture; text that can't be
                            // parsed drops the date filter without error.
                            strDate = " and PubTime>='" + dtSear.ToString() + "' and PubTime <'" + dtSear.AddDays(1).ToString() + "' ";
                        }
                        catch { }
                    }


                    if (m_strSearchKey != "")
                    {
                        SearchKeywords.Text = m_strSearchKey;
                        // The keyword is turned into comma-separated ExtendIds. When none match,
                        // "1=0" is used so the list comes out empty instead of unfiltered.
                        string strInIDs = m_ContentManage.GetExtendIdBySearchKey(m_strSearchKey, m_intNodeId);
                        if (strInIDs != "")
                        {
                            strInIDs = " and ExtendId in (" + strInIDs + ")";
                        }
                        else
                        {
                            strInIDs = " and 1=0";
                        }
                        strKeyWords = strInIDs;
                    }

                    // Resets a zero or negative size, e.g. from offset=0, to the configured
                    // default.
                    if (!(Pager.PageSize > 0))
                    {
                        Pager.PageSize = Qualatec.CMS.Config.SYSConfig.AdminContentPageNum;
                    }

                    // Each fragment begins with " and ", so they chain onto the pager's base
                    // condition in any order. Only Content-type rows are returned, sorted by
                    // status, then top weight, publish time and display order, all descending.
                    rptList.DataSource = m_ContentManage.GetListByPager(Pager.CurrentPage, Pager.PageSize, strKeyWords + strDate + strState + "  and NodeId=" + m_intNodeId + " and [Type]=" + ((int)CMS.Common.AttributeType.EnumContentType.Content).ToString()
                                                                        , " PubStatus desc,TopWeight desc,PubTime desc,DisplayOrder desc", out m_intRecordCount);
                    rptList.DataBind();
                    Pager.ShowRecordCount = true;
                    Pager.ShowPageSize = true;
                    Pager.ShowCurrentPage = true;
                    Pager.RecordCount = m_intRecordCount;
                }
            }
        }

        /// <summary>
        /// Loads one item's row from the table named by tableName, using the key column
        /// "&lt;tableName&gt;id", e.g. "news" gives "newsid,Title,Author". It returns one cell per
        /// TitleList field, in list order, or an empty string when the row isn't found.
        /// </summary>
        protected string BindContentTableData(object tableName, object id, object ContentId, object PubStatus, object Type, object TopWeight, object EliteWeight)
        {
            string strValue = "";
            string strListField = "";

            if (strListFields != "")
                strListField = tableName.ToString() + "id" + strListFields;
            ds = m_ContentManage.GetDataSet(tableName.ToString(), strListField, " and " + tableName.ToString() + "id=" + id, "");
            if (ds.Tables.Count > 0)
            {
                if (ds.Tables[0].Rows.Count > 0)
                {
                    DataRow dr = ds.Tables[0].Rows[0];
                    for (int i = 0; i < TitleList.Count; i++)
                    {
                        string strCellValue = "";
                        string strFieldName = "";
                        Qualatec.CMS.Model.ModelFieldInfo mmodelfieldInfo = TitleList[i];
                        strFieldName = mmodelfieldInfo.FieldName;
                        strCellValue = dr[strFieldName].ToString();

                        if (strCellValue != "")
                        {
                            Qualatec.CMS.Model.FormInputTypeInfo InputTypeInfo = new CMS.Business.FormInputTypeManage().GetInfoByIdFromCache(mmodelfieldInfo.FormInputTypeId);
                            // For fields that aren't bit and use select, radio or checkbox inputs,
                            // the stored ids are replaced by their display names.
                            if (mmodelfieldInfo.FieldTypeStr != "bit")
                                if (InputTypeInfo.FormItem == "select" || InputTypeInfo.FormItem == "radio" || InputTypeInfo.FormItem == "checkbox")
                                {
                                    strCellValue = new Qualatec.CMS.Business.FormInputValueManage().GetValueNameByIDs(strCellValue);
                                }
                        }

                        if (TitleList[i].IsTitleField)
                        {

                            strValue = strValue + "<td>";
                            // A positive top or elite weight adds the weight in brackets and an
                            // icon in front of the title.
                            if (Qualatec.Base.Common.TypeHelper.ParseInt(TopWeight.ToString()) > 0)
                            {
                                strValue = strValue + "[" + TopWeight + "]&nbsp;<img src=\"../../App_Themes/ralvenia/images/top.gif\" align=\"middle\" border=\"0\" />";
                            }
                            if (Qualatec.Base.Common.TypeHelper.ParseInt(EliteWeight.ToString()) > 0)
                            {
                                strValue = strValue + "[" + EliteWeight + "]&nbsp;<img src=\"../../App_Themes/ralvenia/images/pink.gif\" align=\"middle\" border=\"0\" />";
                            }
                            strValue = strValue + "<a  href=\"javascript:void(0);\" onclick=\"doing('view','" + ContentId + "')\" ";
                            // Right-click passes id, status, type and weights to rightMenu, and
                            // "return false" keeps the browser menu from opening.
                            strValue = strValue + "  oncontextmenu=\"rightMenu('" + ContentId + "', '" + PubStatus + "','" + Type + "','" + TopWeight + "','" + EliteWeight + "','0',event);return false;\" ";
                            strValue = strValue + " title=\"" + HttpUtility.HtmlEncode(strCellValue) + "\">";
                            strValue = strValue + "<span  class=\"linktype" + Type.ToString() + "\">";
                            // The title attribute holds the full value, while the visible text is
                            // cut to ListTitleLength by byte length; both are HTML-encoded.
                            strValue = strValue + HttpUtility.HtmlEncode(Qualatec.Base.Common.StringHelper.CutStringWithByte(strCellValue, Qualatec.CMS.Config.SYSConfig.ListTitleLength)) + "</span></a>";
                            strValue = strValue + "</td>";
                        }
                        else
                        {
                            // Every non-title field becomes a plain HTML-encoded cell.
                            strValue = strValue + "<td>" + HttpUtility.HtmlEncode(strCellValue) + "</td>";
                        }
                    }
                }
            }

            return strValue;
        }
    }
}
