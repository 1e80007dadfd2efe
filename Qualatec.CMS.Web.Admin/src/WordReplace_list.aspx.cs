/*
 * Lists word-replacement entries, optionally narrowed to one type given by the "cid" request
 * value. The first request copies cid into view state, so paging and deletes on postback keep the
 * same filter. LoadBase runs on every request to set the page title from the type list. BindData
 * filters by Type when cid is positive and otherwise lists everything, newest first, and passes
 * the total to the pager.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Qualatec.CMS.Business;
using Qualatec.CMS.Common;
using Qualatec.CMS.Model;
using Qualatec.Base.Common;
using Qualatec.CMS.Publish;
using Qualatec.CMS.Config;
using Qualatec.CMS.Plugin;
using static Qualatec.CMS.Plugin.PermissionKeys;
using System.Collections.Generic;

namespace Qualatec.CMS.Web.Admin
{
    /// <summary>
    /// 文字替换管理
    /// </summary>
    public partial class WordReplace_list : Qualatec.CMS.Web.UI.BaseAdmin
    {
        protected string m_strTitle = "文字替换管理";
        protected int m_cid = 0;
        protected string m_linkStr = "";

        WordReplaceManage m_WordReplaceManage = new WordReplaceManage();

        protected override void SubPageInit()
        {
            m_SubPagePermission = PermissionEnum.WordReplace_List_View;
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // cid has to be captured before LoadBase and BindData read it back through
                // GetRequestViewState.
                InitRequestViewState("cid");
                LoadBase();
                BindData();
            }
            else
            {
                // m_strTitle is a plain field reset on each request, so without this call a
                // postback shows the default title.
                LoadBase();
            }
        }
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            string ids = RequestHelper.RequestString("delid");
            // An empty "delid" means nothing was selected, so the page alerts and rebinds without
            // deleting.
            if (ids.Length == 0)
            {
                base.Alert("请先选中要删除的信息");
                BindData();
                return;
            }
            else
            {
                SubmitAlertDelete(m_WordReplaceManage.DeleteInfoByIds(ids));
                BindData();
            }

        }
        protected void lbtnDelete_Click(object sender, EventArgs e)
        {
            LinkButton obtn = (LinkButton)sender;
            int id = int.Parse(obtn.CommandArgument);

            SubmitAlertDelete(m_WordReplaceManage.DeleteInfoById(id));
            // The log entry is written after the delete call, whatever the result of that call.
            SaveLog(LogKeys.OperObject.Param, LogKeys.OperResult.Delete);

            BindData();

        }

        protected void PageChanged(object sender, EventArgs e)
        {
            BindData();
        }
        //绑定数据
        protected void BindData()
        {
            int intTotlecount = 0;
            // A missing or non-numeric cid leaves m_cid at 0, which takes the unfiltered branch.
            int.TryParse(GetRequestViewState("cid"), out m_cid);

            if (m_cid > 0)
            {
                // For example, cid 3 gives the condition " and Type=3  ".
                this.rptList.DataSource = m_WordReplaceManage.GetListByPager(UC_Pager.CurrentPage, UC_Pager.PageSize, " and Type=" + m_cid.ToString()+"  ", " AddTime desc ", out intTotlecount);
            }
            else

                this.rptList.DataSource = m_WordReplaceManage.GetListByPager(UC_Pager.CurrentPage, UC_Pager.PageSize, "", " AddTime desc ", out intTotlecount);

            this.rptList.DataBind();
            // The pager needs the total across all pages to build its page links.
            this.UC_Pager.RecordCount = intTotlecount;
        }
        protected void LoadBase()
        {
            int.TryParse(GetRequestViewState("cid"), out m_cid);
            // When no type key equals m_cid, for example cid 0, the loop changes nothing and the
            // default title stays.
            foreach (KeyValuePair<int, string> item in PageAssist.GetAllWordReplaceType(CMSConfig.AdminRoot))
            {
                if (item.Key == m_cid)
                {
                    m_strTitle = item.Value + "管理";
                }
            }
        }
    }
}
