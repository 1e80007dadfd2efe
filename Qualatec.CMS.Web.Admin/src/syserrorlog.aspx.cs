/*
 * Lists log entries page by page, filtered by an optional range on add time, and deletes the
 * selected entries. Page_Load subscribes to the pager's change event on every request and binds
 * the first page on first load. A search resets to page 1. Each bind builds a condition from the
 * two date boxes and asks LogManage for the current page, newest LogId first. Deletion passes the
 * posted delid value to DeleteInfoByIds, reports the result and rebinds.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Qualatec.Base;
using Qualatec.Base.Common;
using Qualatec.Base.Control;
using Qualatec.CMS.Model;
using Qualatec.CMS.Business;
using Qualatec.CMS.Web.Controls;
using Qualatec.CMS.Web.UI;
namespace Qualatec.CMS.Web.Admin
{
    public class syserrorlog : BaseAdmin
    {
        protected HtmlForm form1;
        protected TextBox txtBeginTime;
        protected TextBox txtEndTime;
        protected Button btSearch;
        protected Repeater rptList;
        protected Button btSubmit;
        protected UC_Page_Post Pager;

        protected override void SubPageInit()
        {
            m_SubPagePermission = Plugin.PermissionKeys.PermissionEnum.CanOpenLog;
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            // The handler is attached on every request because ASP.NET does not keep event
            // subscriptions across postbacks. Without it, a page change would not rebind.
            Pager.PageChanged += Pager_Change;
            if (!Page.IsPostBack)
            {
                LoadBase();
                BindData();
            }

        }
        protected void Pager_Change(object sender, EventArgs e)
        {
            BindData();
        }
        protected void btSearch_Click(object sender, EventArgs e)
        {
            // Going back to page 1 keeps a new filter from opening on a page past its last result.
            Pager.CurrentPage = 1;
            BindData();
        }
        protected void btSubmit_Click(object sender, EventArgs e)
        {
            EnumSubmitResult _result = default(EnumSubmitResult);
            string delids = RequestHelper.RequestString("delid");
            // An empty delid means no rows were ticked, so nothing is sent for deletion.
            if (delids.Length > 0)
            {
                _result = oLogManage.DeleteInfoByIds(delids);
                switch (_result)
                {
                    case EnumSubmitResult.SUCCEED:
                        Alert("信息删除成功。");
                        break;
                    default:
                        Alert("信息删除失败。");
                        break;
                }
                // Rebinding after the alert shows the list without the removed rows.
                BindData();
            }
            else
            {
                Alert("没有选中任何要删除的信息");
            }
        }





        #region 辅助方法
        private void LoadBase()
        {

        }

        private void BindData()
        {
            string strWhere = "";
            // A box whose text parses to the null date is ignored. Otherwise both bounds are
            // inclusive, and filling in both boxes adds two AddTime conditions.
            if (TypeHelper.ParseDateTime(txtBeginTime.Text) != GeneralData.NullDateTime)
                strWhere += " And [AddTime]>='" + TypeHelper.ParseDateTime(txtBeginTime.Text) + "'";
            if (TypeHelper.ParseDateTime(txtEndTime.Text) != GeneralData.NullDateTime)
                strWhere += " And [AddTime]<='" + TypeHelper.ParseDateTime(txtEndTime.Text) + "'";

            // The total matching count comes back through m_intRecordCount and is then copied to
            // Pager.RecordCount.
            rptList.DataSource = oLogManage.GetListByPager(Pager.CurrentPage, Pager.PageSize, strWhere, " LogId DESC", out m_intRecordCount);
            rptList.DataBind();
            Pager.RecordCount = m_intRecordCount;
        }
        #endregion

        #region Define
        private int m_intRecordCount = 0;
        private LogManage oLogManage = new LogManage();
        #endregion
    }
}
