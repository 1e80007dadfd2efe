/*
 * Shows a paged list of advertisement hit records, filtered by ad ID, date range and IP. The
 * filters live in the query string. Page_Load reads them on every request, and on first load
 * LoadBase copies them into the text boxes while BindData queries AdvshitManage and feeds the
 * repeater and pager. Searching rebuilds the query string from the boxes and redirects, so each
 * filter change arrives as a fresh GET request rather than a postback rebind.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Qualatec.CMS.Web.UI;
using Qualatec.CMS.Common;
using Qualatec.CMS.Business;
using Qualatec.CMS.Model;
using Qualatec.Base.Common;
using Qualatec.CMS.Config;


namespace Qualatec.CMS.Web.Admin
{
    public partial class advertisement_hits : BaseAdmin
	{
        protected string m_title = "广告点击统计";
        protected int intAdID = 0;
        protected string strBeginTime = "";
        protected string strEndTime = "";
        protected string strIP = "";
        protected int m_intRecordCount = 0;

        protected AdvshitManage mAdvshitManage = new AdvshitManage();        

		protected override void SubPageInit()
        {
            m_strPagePermissionExtraKey = "Plugin_Advertisement";
        }

		protected void Page_Load(object sender, System.EventArgs e)
        {
            // Filters are re-read on every request, postbacks included, and a missing adid gives
            // the default 0.
            intAdID = RequestHelper.RequestInt("adid", 0);
            strBeginTime = RequestHelper.RequestString("begintime");
            strEndTime = RequestHelper.RequestString("endtime");
            strIP = RequestHelper.RequestString("ip");

            if (!IsPostBack)
            {
                LoadBase();

                BindData();
            }
        }

        protected void btSearch_Click(object sender, EventArgs e)
        {
            string strParameter = "";

            // A filter is appended only when its box is non-empty, and the other three boxes are
            // trimmed while adid is not.
            if (adid.Text != "")
            {
                strParameter += "adid=" + adid.Text;
            }

            if (txtAddTimeBegin.Text != "")
            {
                strParameter += "&begintime=" + txtAddTimeBegin.Text.Trim();
            }

            if (txtAddTimeEnd.Text != "")
            {
                strParameter += "&endtime=" + txtAddTimeEnd.Text.Trim();
            }

            if (txtIP.Text != "")
            {
                strParameter += "&ip=" + txtIP.Text.Trim();
            }

            Redirect("advertisement_hits.aspx?" + strParameter);
        }

        private void LoadBase()
        {
            // With no adid in the URL the box shows "0", so a later search sends adid=0.
            adid.Text = intAdID.ToString();
            txtAddTimeBegin.Text = strBeginTime;
            txtAddTimeEnd.Text = strEndTime;
            txtIP.Text = strIP;
        }


        private void BindData()
        {
            DateTime dtBegin = TypeHelper.ParseDateTime(strBeginTime);
            DateTime dtEnd = TypeHelper.ParseDateTime(strEndTime);

            // Falls back to the configured admin page size when the pager has none set.
            if (Pager.PageSize <= 0)
            {
                Pager.PageSize = SYSConfig.AdminContentPageNum;
            }
            // The out argument fills m_intRecordCount with the total number of matches, which the
            // pager receives below.
            rptList.DataSource = mAdvshitManage.GetListByAdID(intAdID, dtBegin, dtEnd, strIP, Pager.CurrentPage, Pager.PageSize, out m_intRecordCount);

            Pager.ShowRecordCount = true;
            Pager.ShowPageSize = true;
            Pager.ShowCurrentPage = true;
            Pager.RecordCount = m_intRecordCount;
            rptList.DataBind();
        }

	}
}
