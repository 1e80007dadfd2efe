/*
 * Admin picker that lists one node's content items so that one can be chosen as a content link.
 * Page_Load reads the node, action, publish state, date and keywords from the query string. On
 * first load LoadBase resolves the node's title field into TitleList and strListFields, and
 * BindData builds state, date and keyword filters and binds a page of content. For each row
 * BindContentTableData fetches the field value from that item's own table and renders it as cells.
 * TitleList and strListFields are filled only on that first request.
 */
namespace Qualatec.CMS.Web.Admin
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using Qualatec.Base.Common;
    using Qualatec.Base.Control;
    using Qualatec.CMS.Business;
    using Qualatec.CMS.Common;
    using Qualatec.CMS.Controls;
    using Qualatec.CMS.Model;
    using Qualatec.CMS.Plugin;
    using Qualatec.CMS.Web.Controls;
    using Qualatec.CMS.Web;
    using Qualatec.CMS.Web.UI;
    using Qualatec.CMS.Config;

    /// <summary>
    /// editContentLink_list 的摘要说明。
    /// </summary>
    public class editContentLink_list : BaseAdmin
    {
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected Qualatec.Base.Control.TextBox txtPubTime;
        protected Qualatec.Base.Control.TextBox SearchKeywords;
        protected Qualatec.Base.Control.Repeater repTitleList;
        protected Qualatec.Base.Control.Repeater rptList;
        protected Qualatec.CMS.Web.Controls.UC_Pager Pager;

        protected bool m_IsAdd = true;
        protected int m_intNodeId = 0;
        protected int m_intId = 0;
        protected string m_strParentName = "";
        protected string m_strNodeName = "";
        protected NodeInfo m_NodeInfo = new NodeInfo();
        protected NodeManage m_NodeManage = new NodeManage();
        protected ContentManage m_ContentManage = new ContentManage();
        protected string m_strAction = "";
        protected int m_intRecordCount = 0;
        /// <summary>
        /// Replaced for every row that BindContentTableData renders.
        /// </summary>
        DataSet ds = new DataSet();
        /// <summary>
        /// Holds the single title field returned for the node and drives the cells rendered for
        /// each row.
        /// </summary>
        List<ModelFieldInfo> TitleList = new List<ModelFieldInfo>();
        /// <summary>
        /// A comma-prefixed list of field names, for example ",Title", appended to the key column
        /// when querying a row.
        /// </summary>
        string strListFields = "";
        private int m_intPubStatus = 0;
        private string m_strSearchDate = "";
        private string m_strSearchKey = "";

        protected override void SubPageInit()
        {
            m_SubPagePermission = PermissionKeys.PermissionEnum.ModifyContent;
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            this.m_intNodeId = RequestHelper.RequestInt("nodeid");
            this.m_strAction = RequestHelper.RequestString("ac");
            // Defaults to 100 when the state is absent, which falls into the default case below.
            this.m_intPubStatus = RequestHelper.RequestInt("state",100);
            this.m_strSearchDate = RequestHelper.RequestString("Date");
            // Single quotes are removed from the keyword before it is used.
            this.m_strSearchKey = RequestHelper.RequestString("Keywords").Replace("'","");

            if (!IsPostBack)
            {
                LoadBase();
                BindData();
            }
        }

        public void LoadBase()
        {
            TitleList=new List<ModelFieldInfo>();
            ModelFieldInfo fi=new ModelFieldManage().GetTableTitleFieldByNodeId(m_intNodeId);
            TitleList.Add(fi);
            this.repTitleList.DataSource = TitleList;
            this.repTitleList.DataBind();
            // Each field adds its name with a leading comma; one field named Title gives ",Title".
            for (int i = 0; i < TitleList.Count; i++)
            {
                strListFields += "," + TitleList[i].FieldName;
            }
        }

        public void BindData()
        {
            // Nothing is bound when nodeid is not positive or the node does not exist.
            if (this.m_intNodeId > 0)
            {
                string strSearchDate = "";
                string strSearchKey = "";
                this.m_NodeInfo = this.m_NodeManage.GetInfoById(this.m_intNodeId);
                if (this.m_NodeInfo != null)
                {
                    this.m_strNodeName = "[" + this.m_NodeInfo.Name + "]";
                    Pager.PageSize = RequestHelper.RequestInt("offset", SYSConfig.AdminContentPageNum); ;
                    // The offset parameter is capped at PubPageListMax; with a maximum of 100,
                    // offset=500 gives 100.
                    if (Pager.PageSize > SYSConfig.PubPageListMax)
                    {
                        Pager.PageSize = SYSConfig.PubPageListMax;
                    }
                    
                    string strState = "";
                    // States 0 and 1 filter exactly. Any other value, including the default 100,
                    // shows every item with PubStatus of 0 or more.
                    switch (m_intPubStatus)
                    {
                        case 0:
                        case 1:
                            strState = " and PubStatus="+m_intPubStatus;
                            break;
                        default:
                            strState = " and PubStatus >=0 ";
                            break;
                    }
                    //时间查询 支持单日查询
                    if (m_strSearchDate != "")
                    {
                        // A date that does not parse is ignored without a filter. A parsed value
                        // covers 24 hours from that moment, from midnight when no time is given.
                        try
                        {
                            DateTime tmpD = Convert.ToDateTime(m_strSearchDate);
                            strSearchDate = " and PubTime>='" + tmpD.ToString() + "' and PubTime <'" + tmpD.AddDays(1).ToString() + "' ";
                        }
                        catch
                        {
                        }
                    }
                    //关键词查询 包括文章副标题,导读,作者,来源 
                    if (m_strSearchKey != "")
                    {
                        // The keyword is shown back in the search box.
                        SearchKeywords.Text = m_strSearchKey;
                        // The manager returns a comma-separated list of matching ExtendIds. An
                        // empty result adds no keyword filter, so the list is then filtered by the
                        // other conditions only.
                        strSearchKey = m_ContentManage.GetExtendIdBySearchKey(
                            m_strSearchKey, this.m_intNodeId);
                        if (strSearchKey != "")
                        {
                            strSearchKey = " and ExtendId in (" + strSearchKey + ")";
                        }
                    }

                    // A non-positive page size from the offset parameter falls back to the
                    // configured admin page size.
                    if (Pager.PageSize <= 0)
                    {
                        Pager.PageSize = SYSConfig.AdminContentPageNum;
                    }
                    // Filters are limited to this node and to [Type]=1. Results are sorted by
                    // publish status, top weight, publish time and display order, all descending.
                    this.rptList.DataSource = m_ContentManage.GetListByPager(
                        this.Pager.CurrentPage, this.Pager.PageSize, 
                        strSearchKey+strSearchDate + strState +
                         "  and NodeId=" + this.m_intNodeId+" and [Type]="+1,
                       " PubStatus desc,TopWeight desc,PubTime desc,DisplayOrder desc" ,out m_intRecordCount);
                    this.rptList.DataBind();
                    this.Pager.ShowRecordCount=true;
                    this.Pager.ShowPageSize = true;
                    this.Pager.ShowCurrentPage = true;
                    this.Pager.RecordCount = m_intRecordCount;
                }
            }
        }

        protected string BindContentTableData(object tableName,object id,object ContentId, object PubStatus, object Type, object TopWeight, object EliteWeight)
        {
            string pstr = "";
            string fs = "";
            // The key column is the table name plus "id"; for example, table "article" with
            // ",Title" selects "articleid,Title". Without list fields the field list stays empty.
            if (strListFields != "") fs = tableName.ToString() + "id" + strListFields;
            // One query is run per rendered row, selecting the row whose key equals id.
            ds = m_ContentManage.GetDataSet(tableName.ToString(),fs,
                " and " + tableName.ToString() + "id=" + id,"");
            if (ds.Tables.Count > 0)
            {
                if (ds.Tables[0].Rows.Count > 0)
                {
                    DataRow dr = ds.Tables[0].Rows[0];
                    for (int i = 0; i < TitleList.Count; i++)
                    {
                        string fildTtr = "";
                        string strp = "";
                        ModelFieldInfo fd = TitleList[i];
                        strp = fd.FieldName;
                        fildTtr = dr[strp].ToString();

                        // Non-empty values of fields whose input type is select, radio or
                        // checkbox, and whose type is not bit, are converted from stored option
                        // ids to option names.
                        if (fildTtr != "")
                        {
                            // The input type is read from its cache by the field's
                            // FormInputTypeId.
                            FormInputTypeInfo FormInputInfo = new FormInputTypeManage().GetInfoByIdFromCache(fd.FormInputTypeId);
                            if (fd.FieldTypeStr != "bit")
                            {
                                if (FormInputInfo.FormItem == "select" || FormInputInfo.FormItem == "radio" || FormInputInfo.FormItem == "checkbox")
                                {
                                    fildTtr = new FormInputValueManage().GetValueNameByIDs(fildTtr);
                                }
                            }
                        }

                        // The title cell becomes a link with id Title_ContentId that calls
                        // doing('addContentLink', id). Its title attribute holds the full text,
                        // and the visible text is cut to ListTitleLength bytes; both are
                        // HTML-encoded.
                        if ((bool)TitleList[i].IsTitleField)
                        {
                            pstr += "<td>";
                            pstr += "<a id=\"Title_" + ContentId.ToString() + "\"  href=\"javascript:void(0);\" onclick=\"doing('addContentLink','" + ContentId.ToString() + "')\" ";
                            pstr += " title=\"" + System.Web.HttpUtility.HtmlEncode(fildTtr) + "\">";
                            pstr += System.Web.HttpUtility.HtmlEncode(StringHelper.CutStringWithByte(fildTtr,SYSConfig.ListTitleLength)) + "</a>";
                            pstr += "</td>";
                        }
                        else
                        {
                            pstr += "<td>" + System.Web.HttpUtility.HtmlEncode(fildTtr) + "</td>";
                        }
                    }
                }
            }
            // Returns an empty string when the row is not found.
            return pstr;
        }
    }
}
