/*
 * Backs an admin page that reviews one comment. On first load it fills the name and detail boxes
 * from the record whose id arrives in the request, and it remembers where to return. Each of the
 * two buttons writes the edited text back and sets the audit flag. The page object is rebuilt on
 * every request, so both handlers re-read the id and return address from view state instead of
 * relying on fields set during the first load. RecomInfo is saved first, and the RecomContentInfo
 * with the same id is saved only when that succeeds; its result drives the alert and redirect.
 */
using System;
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
namespace Qualatec.CMS.Web.Admin {
    public class Recomment_save : Qualatec.CMS.Web.UI.BaseAdmin {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected Qualatec.Base.Control.TextBox txtName;
        protected Qualatec.Base.Control.TextBox txtDetail;
        protected Qualatec.Base.Control.Button btnSubmit;
        protected Qualatec.Base.Control.Button btnNotOK;
        protected string m_Title = "审核评论";
        protected string m_strRefer = "Recomment_list.aspx";
        protected int intRecId = 0;
        protected RecomManage mRecomManage = new RecomManage();
        protected RecomContentManage mRecomContentManage = new RecomContentManage();
        protected string m_ConfigTypeKey = SYSConfig.RecVar;
        protected override void SubPageInit() {
            base.m_strPagePermissionExtraKey = "Plugin_comment";

        }
        protected void Page_Load(object sender, EventArgs e) {
            if (!this.IsPostBack) {
                LoadBase();
            }
        }

        protected void btnSubmit_Click(object sender, EventArgs e) {
            // Reads back the id stored by InitRequestViewState in LoadBase; a missing or
            // unparsable value leaves intRecId at 0, which no record lookup is expected to match.
            int.TryParse(base.GetRequestViewState("id"), out intRecId);
            m_strRefer = base.GetRequestViewState("Refer");
            RecomInfo mRecomInfo = mRecomManage.GetInfoById(intRecId);
            RecomContentInfo mRecomContentInfo = mRecomContentManage.GetInfoById(intRecId);
            if (mRecomInfo != null && mRecomContentInfo != null) {
                mRecomInfo.Name = this.txtName.Text;
                mRecomInfo.Detail = this.txtDetail.Text;
                mRecomContentInfo.IsAudit = true;
                // The audit flag is written only when the comment text saves successfully; on any
                // other result nothing further happens and no alert is shown.
                if (mRecomManage.Save(mRecomInfo) == Qualatec.Base.EnumSubmitResult.Success) {
                    this.SaveLog(Plugin.LogKeys.OperObject.Plugins, Plugin.LogKeys.OperResult.Edit, m_ConfigTypeKey);
                    this.SubmitAlertAndThisNewLocation(mRecomContentManage.Save(mRecomContentInfo), m_strRefer);
                }
            }
            else {
                this.Alert("请通过正确的途径进入本页面");
            }

        }
        /// <summary>
        /// Follows the same path as btnSubmit_Click, except that the audit flag is cleared and no
        /// log entry is written.
        /// </summary>
        protected void btnNotOK_Click(object sender, EventArgs e) {
            int.TryParse(base.GetRequestViewState("id"), out intRecId);
            m_strRefer = base.GetRequestViewState("Refer");

            RecomInfo mRecomInfo = mRecomManage.GetInfoById(intRecId);
            RecomContentInfo mRecomContentInfo = mRecomContentManage.GetInfoById(intRecId);
            if (mRecomInfo != null && mRecomContentInfo != null) {
                mRecomInfo.Name = this.txtName.Text;
                mRecomInfo.Detail = this.txtDetail.Text;
                mRecomContentInfo.IsAudit = false;
                if (mRecomManage.Save(mRecomInfo) == Qualatec.Base.EnumSubmitResult.Success) {
                    this.SubmitAlertAndThisNewLocation(mRecomContentManage.Save(mRecomContentInfo), m_strRefer);
                }

            }
            else {
                this.Alert("请通过正确的途径进入本页面");
            }

        }
        public void LoadBase() {
            // The approve button is usable only when comment auditing is switched on in SYSConfig;
            // the reject button is left enabled either way.
            btnSubmit.Enabled = SYSConfig.RecommentAudit;
            int.TryParse(base.InitRequestViewState("id"), out intRecId);
            // A missing, zero, negative or unparsable id shows the alert and sends the browser
            // back to the default list page through script.
            if (intRecId <= 0) {
                this.Alert("请通过正确的途径进入本页面");
                base.ExecuteJs("window.location.href='" + m_strRefer + "'");
            }
            else {
                RecomInfo tempRecomInfo = mRecomManage.GetInfoById(intRecId);
                this.txtName.Text = tempRecomInfo.Name;
                this.txtDetail.Text = tempRecomInfo.Detail;
                string strRefer = RequestHelper.GetUrlReferrer().ToLower();
                // Keeps the lowercased referrer only when it points at the list page, so a
                // referrer ending in Recomment_list.aspx?page=3 comes back with its query intact;
                // any other referrer falls back to the plain Recomment_list.aspx.
                m_strRefer = strRefer.Contains("recomment_list.aspx") ? strRefer : m_strRefer;
                base.InitPageViewState("Refer", m_strRefer);
            }
        }
    }
}
