/*
 * Creates or edits a time zone record holding a name and a time lag. On the first request,
 * LoadBase reads id through InitRequestViewState, loads the matching record and, if found, fills
 * both boxes and switches to edit mode. On submit, btnSubmit_Click validates both boxes, loads the
 * record again by the id read through GetRequestViewState (or starts a new one), sets name and
 * time lag, saves, and reports the result with SubmitAlertAndParReset.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Qualatec.Base.Common;
using Qualatec.CMS.Config;
using static Qualatec.CMS.Plugin.PermissionKeys;
using Qualatec.CMS.Common;
using Qualatec.CMS.Web.UI;
using Qualatec.Base;
using Qualatec.CMS.Business;
using Qualatec.CMS.Model;
namespace Qualatec.CMS.Web.Admin
{
    public partial class TimeZone_save : BaseAdmin
    {

        #region 控件

        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected Qualatec.Base.Control.TextBox txtName;
        protected Qualatec.Base.Control.TextBox txtValue;
        protected Qualatec.Base.Control.Button btnSubmit;

        #endregion

        #region 重写

        protected override void SubPageInit()
        {
            // Editing time zones requires the SiteManage permission key.
            m_SubPagePermission = PermissionEnum.SiteManage;            
        }

        #endregion

        #region 变量

        /// <summary>
        /// m_IsAdd stays true unless LoadBase finds a record for the id.
        /// </summary>
        protected bool m_IsAdd = true;
        private Qualatec.CMS.Model.TimeZoneInfo m_TimeZoneInfo = new Qualatec.CMS.Model.TimeZoneInfo();
        private TimeZoneManage m_TimeZoneManage = new TimeZoneManage();
        /// <summary>
        /// 要编辑ID
        /// </summary>
        protected int m_id = 0;
        /// <summary>
        /// 标题
        /// </summary>
        protected string m_Title = "";

        #endregion
        
        #region 核心

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
                LoadBase();
		}

		protected void btnSubmit_Click(object sender, EventArgs e)
        {
            //提交前,必须检查表单
            string strErr = "时区名称或时差";
            if (!PageAssist.CheckForm(txtName, ref strErr)
                || !PageAssist.CheckForm(txtValue, ref strErr))
            {
                Alert(strErr);
                return;
            }
            // The record is fetched again because ASP.NET builds a new page object per request, so
            // the object loaded by LoadBase is not carried into the postback.
            m_TimeZoneInfo = m_TimeZoneManage.GetInfoById(TypeHelper.ParseInt(GetRequestViewState("id")));
            if (m_TimeZoneInfo == null)
            {
                // No match for the id, including id 0, means the submit creates a new time zone.
                m_TimeZoneInfo = new Qualatec.CMS.Model.TimeZoneInfo();
            }
            m_TimeZoneInfo.Name = Utils.RemoveHtml(txtName.TextTrim);
            // The time lag is parsed from the raw box text, while the name is trimmed and stripped
            // of HTML.
            m_TimeZoneInfo.TimeLag = TypeHelper.ParseFloat(txtValue.Text);
            SubmitAlertAndParReset(m_TimeZoneManage.Save(m_TimeZoneInfo));
		}

        /// <summary>
        /// 加载基础数据
        /// </summary>
        public void LoadBase()
        {
            // TryParse leaves m_id at 0 for a missing or non-numeric id.
            int.TryParse(InitRequestViewState("id"), out m_id);
            m_TimeZoneInfo = m_TimeZoneManage.GetInfoById(m_id);
            if (m_TimeZoneInfo != null)
            {
                m_IsAdd = false;
                m_Title = m_TimeZoneInfo.Name;
                txtName.Text = m_TimeZoneInfo.Name;
                txtValue.Text = m_TimeZoneInfo.TimeLag.ToString();
            }
        }

        #endregion
    }
}
