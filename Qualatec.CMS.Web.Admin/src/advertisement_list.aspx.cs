/*
 * Admin list of advertisements with name search, paging and per-row delete. BindData builds an
 * optional name LIKE filter, makes sure the pager has a page size, binds one page of
 * AdvscontentManage results to the repeater and passes the total count to the pager. Search and
 * delete both rebind the list. BindRefCode builds, for one ad's id, page name and model, the
 * script tag that embeds it, pointing either at a static .js file or at the dynamic ad URL.
 */
namespace Qualatec.CMS.Web.Admin
{
    using System;
    using System.Web.UI.WebControls;
    using Qualatec.Base.Common;
    using Qualatec.CMS.Business;
    using Qualatec.CMS.Common;
    using Qualatec.CMS.Config;
    using Qualatec.CMS.Model;
    using Qualatec.CMS.Plugin;
    using Qualatec.CMS.Web.UI;

    /// <summary>
    /// advertisement_list 的摘要说明。
    /// </summary>
    public class advertisement_list : BaseAdmin
    {
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected System.Web.UI.HtmlControls.HtmlForm Form2;
        protected Qualatec.Base.Control.TextBox txtAdNaneLike;
        protected Qualatec.Base.Control.Button btSearch;
        protected Qualatec.Base.Control.Repeater rptList;
        protected Qualatec.CMS.Web.Controls.UC_Pager Pager;

        protected string m_title = "广告列表";
        protected int m_intRecordCount = 0;
  
        protected AdvscontentManage mAdvscontentManage = new AdvscontentManage();
        /// <summary>
        /// Used as the prefix of the delete log entry, giving "key:id".
        /// </summary>
        protected string m_ConfigTypeKey = SYSConfig.AdsVar;
        protected string m_ParamKey = SYSConfig.AdsParamTypeKey;

        //控制编辑 、删除等
        public string strEditAndDel = "edit_del";

        protected override void SubPageInit()
        {
            // Access is granted through the extra permission key rather than through
            // m_SubPagePermission.
            m_strPagePermissionExtraKey = "Plugin_Advertisement";
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                BindData();
            }
        }

        protected void btSearch_Click(object sender, EventArgs e)
        {
            BindData();
        }

        protected void lbtnDelete_Click(object sender, EventArgs e)
        {
            LinkButton lb = (LinkButton)sender;
            int id = 0;
            // A non-numeric CommandArgument leaves id at 0, and that 0 is passed to
            // DeleteInfoById.
            int.TryParse(lb.CommandArgument, out id);

            SubmitAlertDelete(mAdvscontentManage.DeleteInfoById(id));
            // The log entry is written after the delete whatever the delete returned.
            SaveLog(LogKeys.OperObject.ADV, LogKeys.OperResult.Delete, m_ConfigTypeKey + ":" + id);
            BindData();
        }

        private void BindData()
        {
            string strWhereAndOrderBy = string.Empty;
            if (!TypeHelper.IsEmpty(this.txtAdNaneLike.Text))
            {
                // The fragment starts with " and" because it is appended to the manager's WHERE
                // clause. The text is trimmed and passed through Utils.ChkSQL first.
                strWhereAndOrderBy = " and Name like '%" + Utils.ChkSQL(this.txtAdNaneLike.Text.Trim()) + "%' ";
            }
            // A non-positive page size falls back to the configured admin page size.
            if (Pager.PageSize <= 0)
            {
                Pager.PageSize = SYSConfig.AdminContentPageNum;
            }
            // Results are newest first by AdID; the total count comes back through
            // m_intRecordCount.
            this.rptList.DataSource = mAdvscontentManage.GetListByPager(this.Pager.CurrentPage, this.Pager.PageSize, strWhereAndOrderBy, " AdID DESC", out m_intRecordCount);
            this.Pager.ShowRecordCount = true;
            this.Pager.ShowPageSize = true;
            this.Pager.ShowCurrentPage = true;
            this.Pager.RecordCount = m_intRecordCount;
            this.rptList.DataBind();
        }
        protected string BindRefCode(object id,object pagename,object model) {
            string objValue = "";
            string siteURL = SYSConfig.SiteURL;

            // A trailing slash is removed from SiteURL so that it joins cleanly with the paths
            // added below, which start with a slash.
            if (SYSConfig.SiteURL.EndsWith("/"))
            {
                siteURL = SYSConfig.SiteURL.Substring(0, SYSConfig.SiteURL.Length - 1);;
            }
            // Model "0" means a static ad file; any other model uses the dynamic access URL.
            if (model.ToString() == "0") {
                 string strAdvertisementRoot = SYSConfig.AdvertisementRoot;

                 string tmp="";
                 // Both forms give the same path; for example, root "/ads" or "/ads/" with page
                 // name "top" both give "/ads/top.js".
                 if (strAdvertisementRoot.EndsWith("/"))
                 {
                     tmp = strAdvertisementRoot + pagename + ".js";
                 }
                 else
                 {
                     tmp = strAdvertisementRoot + "/" + pagename + ".js";
                 }
                 //完整的连接地址
                 siteURL = siteURL + tmp;
                 objValue = siteURL; //静态广告
            }
            else
            {
                objValue  = SYSConfig.AdvertisementDynamicAccessUrl;
                // An existing query string is extended with &id, otherwise ?id starts one. For
                // example, "/ad.aspx?x=1" with id 5 becomes "/ad.aspx?x=1&id=5". A "?" in the
                // first position counts as absent.
                if (objValue.IndexOf("?")>0) {
                    objValue = objValue + "&id=" + id.ToString();
                } else {
                    objValue = objValue + "?id=" + id.ToString();
                }
                // The dynamic URL is also prefixed with the site URL, without its trailing slash.
                objValue = siteURL + objValue;
            }
            // The final value is a script element whose src is the built URL.
            objValue = string.Format("<script src=\"{0}\" type=\"text/javascript\"></script>", objValue);
            return objValue.Trim();
        }
    }
}
