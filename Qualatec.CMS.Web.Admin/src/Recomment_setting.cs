/*
 * Shows and saves the comment settings, which are kept as one positional entry
 * (SYSConfig.RecParamTypeKey) inside the SYSConfig.RecVar configuration. LoadBase and
 * btnSubmit_Click both read that entry and pass it through CheckConfig, which expects at least 16
 * slots. Slots 1 to 15 map one-to-one onto the form fields, in the same order for loading and
 * saving. The enable switch is shown from SYSConfig.RecommentEnable rather than from the entry,
 * and it is not written back on submit.
 */
namespace Qualatec.CMS.Web.Admin
{
    using System;
    using System.Collections;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using Qualatec.CMS.Plugin;
    using Qualatec.CMS.Model;
    using Qualatec.CMS.Business;
    using Qualatec.CMS.Config;
    using Qualatec.CMS.Common;
    using Qualatec.CMS.Web.UI;
    using Dt = Qualatec.Base.Common;

    public class Recomment_setting : Qualatec.CMS.Web.UI.BaseAdmin
    {
        protected string m_Title = "评论设置";
        protected string m_strRefer = "Recomment_list.aspx";
        protected string m_ConfigTypeKey = SYSConfig.RecVar;
        /// <summary>
        /// Key of the single entry inside that configuration type that holds every comment setting.
        /// </summary>
        protected string m_ParamKey = SYSConfig.RecParamTypeKey;
        protected HtmlForm form1;
        protected Qualatec.Base.Control.RadioButtonList rbtRecommentEnable;
        protected Qualatec.Base.Control.RadioButtonList rbtRecommentEnableAudit;
        protected Qualatec.Base.Control.TextBox txtRecommentUsernameLengt;
        protected Qualatec.Base.Control.TextBox txtRecommentContentMinLength;
        protected Qualatec.Base.Control.TextBox txtRecommentContentMaxLength;
        protected Qualatec.Base.Control.RadioButtonList rbtRecommentEnableTextReplace;
        protected Qualatec.Base.Control.TextBox txtRecommentTextReplace;
        protected Qualatec.Base.Control.TextBox txtRecommentTextReplaceList;
        protected Qualatec.Base.Control.TextBox txtRecommentGetCountUrl;
        protected Qualatec.Base.Control.TextBox txtRecommentSubmitUrl;
        protected Qualatec.Base.Control.TextBox txtRecommentListUrl;
        protected Qualatec.Base.Control.TextBox txtRecommentCheckCodeUrl;
        protected Qualatec.Base.Control.TextBox txtrecName;
        protected Qualatec.Base.Control.TextBox txtrecDetail;
        protected Qualatec.Base.Control.TextBox txtindexid;        
        protected Qualatec.Base.Control.TextBox txtrecvalidCode;        
        protected Qualatec.Base.Control.Button btnSubmit;

        protected override void SubPageInit() {
            this.m_strPagePermissionExtraKey = "Plugin_comment";
        }      

        protected void Page_Load(object sender, System.EventArgs e) {
            // Fields are filled only on the first request; on postback the posted values stay in
            // the controls for btnSubmit_Click.
            if (!this.IsPostBack)
            {
                this.LoadBase();
            }
        }

        /// <summary>
        /// 保存数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSubmit_Click(object sender, System.EventArgs e) {
            // The entry is read again on submit rather than kept from the first load, so slot 0
            // and any slots past 15 are saved back unchanged.
            ArrayList mVarArray = SYSConfig.GetVarValue(m_ParamKey, this.m_ConfigTypeKey);
            CheckConfig(mVarArray);
            // These slot indices must match those in LoadBase; shifting one field moves every
            // later value into the wrong setting.
            mVarArray[1] = this.rbtRecommentEnableAudit.SelectedValue;
            mVarArray[2] = this.txtRecommentUsernameLengt.Text.Trim();
            mVarArray[3] = this.txtRecommentContentMinLength.Text.Trim();
            mVarArray[4] = this.txtRecommentContentMaxLength.Text.Trim();
            mVarArray[5] = this.rbtRecommentEnableTextReplace.SelectedValue.Trim();
            mVarArray[6] = this.txtRecommentTextReplace.Text.Trim();
            mVarArray[7] = this.txtRecommentTextReplaceList.Text.Trim();
            mVarArray[8] = this.txtRecommentGetCountUrl.Text.Trim();
            mVarArray[9] = this.txtRecommentSubmitUrl.Text.Trim();
            mVarArray[10] = this.txtRecommentListUrl.Text.Trim();
            mVarArray[11] = this.txtRecommentCheckCodeUrl.Text.Trim();
            mVarArray[12] = this.txtrecName.Text.Trim();
            mVarArray[13] = this.txtrecDetail.Text.Trim();
            mVarArray[14] = this.txtindexid.Text.Trim();
            mVarArray[15] = this.txtrecvalidCode.Text.Trim();

            // Logged under the configuration type key before the save is attempted.
            base.SaveLog(LogKeys.OperObject.SystemFile, LogKeys.OperResult.UpData, m_ConfigTypeKey);
            // The save result and the comment list URL both go to SubmitAlertAndThisNewLocation.
            SubmitAlertAndThisNewLocation(SYSConfig.SaveVarValue(VarAray.GetRecommentAttribute(), mVarArray, m_ConfigTypeKey), m_strRefer);
        }
        public void LoadBase() {
            ArrayList mVarArray = SYSConfig.GetVarValue(m_ParamKey, this.m_ConfigTypeKey);
            CheckConfig(mVarArray);
            // Lowercasing the boolean turns True into "true" so it can match the radio list's item
            // value.
            this.rbtRecommentEnable.SelectedValue = SYSConfig.RecommentEnable.ToString().ToLower();
            // Stored values are trimmed before display, and btnSubmit_Click trims the input again
            // before saving.
            this.rbtRecommentEnableAudit.SelectedValue = mVarArray[1].ToString().Trim();
            this.txtRecommentUsernameLengt.Text = mVarArray[2].ToString().Trim();
            this.txtRecommentContentMinLength.Text = mVarArray[3].ToString().Trim();
            this.txtRecommentContentMaxLength.Text = mVarArray[4].ToString().Trim();
            this.rbtRecommentEnableTextReplace.SelectedValue = mVarArray[5].ToString().Trim();
            this.txtRecommentTextReplace.Text = mVarArray[6].ToString().Trim();
            this.txtRecommentTextReplaceList.Text = mVarArray[7].ToString().Trim();
            this.txtRecommentGetCountUrl.Text = mVarArray[8].ToString().Trim();
            this.txtRecommentSubmitUrl.Text = mVarArray[9].ToString().Trim();
            this.txtRecommentListUrl.Text = mVarArray[10].ToString().Trim();
            this.txtRecommentCheckCodeUrl.Text = mVarArray[11].ToString().Trim();
            this.txtrecName.Text = mVarArray[12].ToString().Trim();
            this.txtrecDetail.Text = mVarArray[13].ToString().Trim();
            this.txtindexid.Text = mVarArray[14].ToString().Trim();
            this.txtrecvalidCode.Text = mVarArray[15].ToString().Trim();
        }
        /// <summary>
        /// Accepts an entry only when it exists and has at least 16 slots (indices 0 to 15, as
        /// LoadBase and btnSubmit_Click use). Otherwise it alerts the user and calls ExecuteJs with
        /// a redirect to the comment list.
        /// </summary>
        public void CheckConfig(ArrayList oVarArray) {
            if (oVarArray == null || oVarArray.Count < 16) {
                this.Alert("请通过正确的途径进入本页面");
                ExecuteJs("window.location.href='" + m_strRefer + "'");
            }

        }

    }
}
