/*
 * Adds or edits one selectable value that belongs to a value type given by cid, optionally under a
 * parent value given by pid. On the first GET, LoadBase reads id, cid and pid through
 * InitRequestViewState, checks that the type exists, stores the record found for id (or null) in
 * page view state under "model", fills the name box and looks up the parent's name for display. On
 * submit, btnSubmit_Click validates the name and reads the three ids back through
 * GetRequestViewState. It then takes the stored model, or a new one, and overwrites name, type and
 * parent before saving. LoadBase must therefore have run on the initial request for the submit to
 * find its ids and model.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Qualatec.Base;
using Qualatec.Base.Common;
using Qualatec.CMS.Config;
using static Qualatec.CMS.Plugin.PermissionKeys;
using Qualatec.CMS.Common;
using Qualatec.CMS.Model;
using Qualatec.CMS.Business;
using Qualatec.CMS.Plugin;
using Qualatec.CMS.Web.UI;

namespace Qualatec.CMS.Web.Admin
{
    public partial class FormInputValue_save : BaseAdmin
    {
        #region 控件

        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected Qualatec.Base.Control.TextBox txtName;
        protected Qualatec.Base.Control.Button btnSubmit;

        #endregion

        #region 变量

        FormInputValueManage m_FormInputValueManage = new FormInputValueManage();

        /// <summary>
        /// 要编辑ID
        /// </summary>
        protected int m_id = 0;
        /// <summary>
        /// 参数cid
        /// </summary>
        protected int m_cid = 0;
        /// <summary>
        /// 父级ID
        /// </summary>
        protected int m_pid = 0;
        /// <summary>
        /// 标题
        /// </summary>
        protected string m_title = "添加可选值";
        /// <summary>
        /// 父级信息
        /// </summary>
        protected string m_parStr = "顶级可选值";

        #endregion

        #region 重写

        protected override void SubPageInit()
        {
            // The page requires the MCategoryAdd permission key, the same one Model_list uses.
            m_SubPagePermission = PermissionEnum.MCategoryAdd;            
        }

        #endregion

        #region 核心

        protected void Page_Load(object sender, EventArgs e)
        {
            // Loading only on the first request keeps a postback from overwriting what the user
            // typed into txtName.
            if (!IsPostBack)
                LoadBase();
		}

		protected void btnSubmit_Click(object sender, EventArgs e)
		{
		    //提交前,必须检查表单
            string strErr = "名称";
            // CheckForm receives the field label by ref, and the resulting text is what Alert
            // shows when validation fails.
            if (!PageAssist.CheckForm(txtName, ref strErr))
            {
                Alert(strErr);
                return;
            }
            // TryParse leaves 0 when a value is missing or not numeric, so an add without a parent
            // ends with m_pid 0.
            int.TryParse(GetRequestViewState("id"), out m_id);
            int.TryParse(GetRequestViewState("cid"), out m_cid);
            int.TryParse(GetRequestViewState("pid"), out m_pid);

            ///读取查看原始Model，无论有的没有都需要提交
            FormInputValueInfo FormInputValue = (FormInputValueInfo)GetPageViewState("model");
            // A null model means LoadBase found no record for id, so this submit creates one.
            // Otherwise the stored record keeps its other fields and only name, type and parent
            // are replaced.
            if (FormInputValue == null)
                FormInputValue = new FormInputValueInfo();
            else
                m_title = FormInputValue.Name;

            // The trimmed input has HTML removed before it becomes the stored name.
            FormInputValue.Name = Utils.RemoveHtml(txtName.TextTrim);
            FormInputValue.FormInputValueTypeId = m_cid;
            FormInputValue.ParentId = m_pid;

            // The return URL carries cid and id so the type list page reopens on the same type.
            SubmitAlertAndParNewLocation(m_FormInputValueManage.Save(FormInputValue), "FormInputValueType_list.aspx?cid="+m_cid.ToString()+"&id="+m_id.ToString());
		}
        #endregion

        #region 私有方法

        /// <summary>
        /// 加载基础数据
        /// </summary>
        public void LoadBase()
        {
            int.TryParse(InitRequestViewState("cid"), out m_cid);
            int.TryParse(InitRequestViewState("id"), out m_id);
            int.TryParse(InitRequestViewState("pid"), out m_pid);

            // cid must be positive and match an existing FormInputValueType record.
            if (m_cid <=0
                || new FormInputValueTypeManage().GetInfoById(m_cid) ==null
                )
            {
                Alert("请通过正确的路径进入本页");
            }

            // When no record matches m_id, null is stored under "model", which btnSubmit_Click
            // treats as an add.
            FormInputValueInfo FormInputValueInfo = m_FormInputValueManage.GetInfoById(m_id);
            ///存储原始Model，以便修改时候提交
            InitPageViewState("model", FormInputValueInfo);
            if (FormInputValueInfo != null)
            {                
                txtName.Text = FormInputValueInfo.Name;
            }
            FormInputValueInfo Par = m_FormInputValueManage.GetInfoById(m_pid);
            // Both the positive id and an existing record are required; otherwise m_parStr keeps
            // its default "顶级可选值".
            if (m_pid > 0 && Par != null)
            {
                m_parStr = Par.Name;
            }
        }

        #endregion
    }
}
