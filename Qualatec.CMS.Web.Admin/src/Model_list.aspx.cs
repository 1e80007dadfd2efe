/*
 * Lists content models and adds new ones. LoadBase suggests a table name of prefixDB + "_content_"
 * + (highest model id + 1) and binds all models ordered by ModelId to rptList. The delete handler
 * takes the model id from the clicked link's CommandArgument, logs, deletes and reloads. The add
 * handler checks the ContentModelAdd version limit, validates both boxes and checks the table
 * name's prefix and length. It rejects a table name already used by a model, then builds, saves
 * and logs a new ModelInfo and reloads the list.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Collections.Generic;
using Qualatec.Base;
using Qualatec.Base.Common;
using Qualatec.CMS.Config;
using static Qualatec.CMS.Plugin.PermissionKeys;
using static Qualatec.CMS.Plugin.LogKeys;
using Qualatec.CMS.Common;
using Qualatec.CMS.Model;
using Qualatec.CMS.Business;
using Qualatec.CMS.Plugin;
using Qualatec.CMS.Web.UI;

namespace Qualatec.CMS.Web.Admin
{
    /// <summary>
    /// 内容模型管理
    /// </summary>
    public partial class Model_list : BaseAdmin
    {

        #region 控件

        protected HtmlForm form1;
        protected Qualatec.Base.Control.Repeater rptList;
        protected Qualatec.Base.Control.TextBox txtName;
        protected Qualatec.Base.Control.TextBox txtTableName;
        protected Qualatec.Base.Control.Button btnSubmit;

        #endregion

        #region 变量

        /// <summary>
        /// 模型管理对象
        /// </summary>
        ModelManage m_ModelManage = new ModelManage();
        
        protected string m_strTitle = "内容模型管理";

        #endregion

        #region 重写

        protected override void SubPageInit()
        {
            // Both listing and adding require the MCategoryAdd permission key.
            m_SubPagePermission = PermissionEnum.MCategoryAdd;            
        }

        #endregion

        #region 核心

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
                LoadBase();
        }

        protected void lbtnDelete_Click(object sender, EventArgs e)
        {
            // The sender is the delete link in a repeater row, and its CommandArgument carries the
            // model id; an unparsable argument gives id 0.
            LinkButton lbtnDelete = sender as LinkButton;
            int id = 0;
            int.TryParse(lbtnDelete.CommandArgument, out id);   
            SaveLog(OperObject.TemplateManage, OperResult.DataSourceDelete, id.ToString());
            SubmitAlertDelete(m_ModelManage.DeleteInfoById(id));
            // Reloading rebinds the list without the deleted model and recomputes the suggested
            // table name.
            LoadBase();
        }

        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            // The version limit is checked before any form validation.
            AlertForNoPermissionControl(VersionLimit.ContentModelAdd);
            //提交前,必须检查表单
            string strErr = "模型名 、表名";
            if (!PageAssist.CheckForm(txtName, ref strErr)
                || !PageAssist.CheckForm(txtTableName, ref strErr)
                )
            {
                Alert(strErr);
                return;
            }
            // IndexOf must return 0, meaning the prefix starts the name. If prefixDB were "qt",
            // then "qt_content_5" passes, while "x_qt_content_5" fails here.
            if (txtTableName.TextTrim.IndexOf(CMSConfig.prefixDB + "_content_") != 0)
            {
                Alert("数据表必须以" + CMSConfig.prefixDB + "_content_" + " 作为前缀");
                return;
            }
            else if (txtTableName.TextTrim.Length == (CMSConfig.prefixDB + "_content_").Length)
            {
                Alert("数据表命名规则不对");
                return;
            }
            string tableName = txtTableName.TextFilterSQL;
            List<ModelInfo> list =  m_ModelManage.GetListByCondition(0,"","");

            // The comparison ignores case against every model's TableName, so "QT_Content_5"
            // clashes with "qt_content_5".
            if (list != null && list.Exists(delegate(ModelInfo m) { return string.Equals(m.TableName, tableName, StringComparison.OrdinalIgnoreCase); }))
            {
                Alert("您指定的数据表在数据库中已存在!");
                return;
            }

            ModelInfo modelInfo = new ModelInfo();

            // Add and update fields get the same time and user, since this page only creates
            // models.
            modelInfo.AddTime = DateTime.Now;
            modelInfo.AddUserId = mUserBaseInfo.UserBaseId;


            modelInfo.Name = Utils.RemoveHtml(txtName.TextFilterSQL);
            modelInfo.TableName = Utils.RemoveHtml(txtTableName.TextFilterSQL);

            modelInfo.UpdateTime = DateTime.Now;
            modelInfo.UpdateUserId = mUserBaseInfo.UserBaseId;

            EnumSubmitResult result = m_ModelManage.Save(modelInfo);

            SaveLog(OperObject.TemplateManage, OperResult.ModelAdd, modelInfo.ModelId.ToString());

            SubmitAlert(result);

            // Only the name is cleared, because LoadBase rewrites the table name box with a fresh
            // suggestion.
            txtName.Text = "";

            LoadBase();

        }
        

        #region 私有方法

        /// <summary>
        /// 加载基础数据
        /// </summary>
        public void LoadBase()
        {
            // With a highest ModelId of 7 and prefix "qt", the suggestion is "qt_content_8".
            txtTableName.Text = (CMSConfig.prefixDB + "_content_" + (m_ModelManage.GetMaxId() + 1).ToString());
            
            rptList.DataSource = m_ModelManage.GetListByCondition(0,"", " ModelId asc");
            rptList.DataBind();
        }

        #endregion

        #endregion
    }
}
