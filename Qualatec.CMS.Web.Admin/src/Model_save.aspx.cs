/*
 * Edits one content model: its name and the per-field flags of its fields. LoadBase moves the
 * model id from the query string into view state. BindData then reloads the model, caches it in
 * view state under "model", and binds the model's fields ordered by DisplayOrder. Row commands and
 * delete links change fields directly through ModelFieldManage. The name is saved onto the cached
 * model, so BindData must have run on an earlier request before btnSubmit_Click can work. Every
 * change handler rebinds afterwards so the list shows the stored state.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Qualatec.Base;
using Qualatec.Base.Common;
using Qualatec.CMS.Web.UI;
using Qualatec.CMS.Model;
using Qualatec.CMS.Common;
using Qualatec.CMS.Config;
using Qualatec.CMS.Business;
namespace Qualatec.CMS.Web.Admin
{
    public class Model_save : BaseAdmin
    {
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected Qualatec.Base.Control.TextBox txtModelName;
        protected Qualatec.Base.Control.Repeater rptList;
        protected Qualatec.Base.Control.Button btnSubmit;

        protected string m_strTitle = "模型管理";

        /// <summary>
        /// Each handler replaces this with the cached or freshly loaded model, and the initial
        /// empty instance is never saved.
        /// </summary>
        ModelInfo m_ModelInfo = new ModelInfo();
        ModelManage m_ModelManage = new ModelManage();
        ModelFieldManage m_ModelFieldManage = new ModelFieldManage();
        protected int m_id = 0;
        protected override void SubPageInit()
        {
            m_SubPagePermission = Plugin.PermissionKeys.PermissionEnum.AddChangeDeleteContentCategory;
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            // Checks the version limit for content-model editing on every request, postbacks
            // included, before any handler runs.
            AlertForNoPermissionControl(Plugin.VersionLimit.ContentModelEdit);
            if (!Page.IsPostBack)
            {
                LoadBase();
                BindData();
            }
        }
        /// <summary>
        /// 删除模型中的字段
        /// </summary>
        protected void lbtnDelete_Click(object sender, EventArgs e)
        {
            LinkButton btn = (LinkButton)sender;
            // CommandArgument holds the field id, and a non-numeric value makes int.Parse throw.
            int FieldId = int.Parse(btn.CommandArgument);
            SubmitAlertDelete(m_ModelFieldManage.DeleteInfoById(FieldId));
            // Rebinds so the deleted row disappears from the repeater.
            BindData();
        }
        /// <summary>
        /// 编辑基本信息
        /// </summary>
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            string strErrTmp = "模型名称";
            if (!Common.PageAssist.CheckForm(txtModelName, ref strErrTmp))
            {
                Alert(strErrTmp);
                return;
            }
       
                // Uses the model cached by BindData rather than reloading it, so the other
                // properties keep the values they had when the page was bound.
                m_ModelInfo = (ModelInfo)GetPageViewState("model");
                if (m_ModelInfo == null)
                {
                    Alert("请通过正确的途径进入本页面");
                    return;
                }
                m_ModelInfo.Name = Utils.RemoveHtml(txtModelName.TextFilterSQL);
                // The log entry records the request's m_id parameter as its detail.
                SaveLog(Plugin.LogKeys.OperObject.ModelManage, Plugin.LogKeys.OperResult.Edit, RequestHelper.RequestInt("m_id").ToString());//记录操作
                SubmitAlert(m_ModelManage.Save(m_ModelInfo));

                BindData();
            
        }
        /// <summary>
        /// 选择项事件
        /// </summary>
        protected void rptList_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            // Header, footer and separator rows have no data item, so only item and alternating
            // rows are handled.
            if ((e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem))
            {
                ModelFieldInfo modelField = (ModelFieldInfo)e.Item.DataItem;
              
                // A main or title field shows the static marker instead of the link that would
                // make it main or title. Other rows keep whatever visibility the markup sets.
                if (modelField.IsMainField == true)
                {
                    ((Literal)e.Item.FindControl("ltMainField")).Visible = true;
                    ((LinkButton)e.Item.FindControl("LbtMainField")).Visible = false;
                }
                if (modelField.IsTitleField == true)
                {
                    ((Literal)e.Item.FindControl("ltTitle")).Visible = true;
                    ((LinkButton)e.Item.FindControl("LbtTitle")).Visible = false;
                }

                
                    ((CheckBox)e.Item.FindControl("chkFieldListDisplay")).Checked = modelField.FieldListDisplay;
                
                ((CheckBox)e.Item.FindControl("chkIsSearch")).Checked = modelField.IsSearch;
                ((CheckBox)e.Item.FindControl("chkIsContribute")).Checked = modelField.IsContribute;
                ((CheckBox)e.Item.FindControl("chkIsCollect")).Checked = modelField.IsCollect;
                ((CheckBox)e.Item.FindControl("chkIsSearch")).Enabled = TableFieldConfig.IsSearch(modelField.FieldTypeStr);
                            }
      }
        /// <summary>
        /// 设置主字段、标题字段、列表显示、允许搜索、允许采集
        /// </summary>
        protected void rptList_ItemCommand(object source, RepeaterCommandEventArgs e)
        {
            // CommandArgument is the field id for every command. An unknown command name changes
            // nothing, but it is still logged and the list is still rebound.
            string strCommandName = e.CommandName;
            switch (strCommandName)
            {
                case "Title":
                    m_ModelFieldManage.UpdateTitleFiled(TypeHelper.ParseInt(e.CommandArgument.ToString()));
                    break;
                case "Field":
                    m_ModelFieldManage.UpdateMainField(TypeHelper.ParseInt(e.CommandArgument.ToString()));
                    break;
                case "FieldListDisplay":
                    // The column name tells UpdateField which flag of that field to change.
                    m_ModelFieldManage.UpdateField(TypeHelper.ParseInt(e.CommandArgument.ToString()), "FieldListDisplay");
                    break;
                case "IsSearch":
                    m_ModelFieldManage.UpdateField(TypeHelper.ParseInt(e.CommandArgument.ToString()), "IsSearch");
                    break;
                case "IsContribute":
                    m_ModelFieldManage.UpdateField(TypeHelper.ParseInt(e.CommandArgument.ToString()), "IsContribute");
                    break;
                case "IsCollect":
                    m_ModelFieldManage.UpdateField(TypeHelper.ParseInt(e.CommandArgument.ToString()), "IsCollect");
                    break;
            }
            // For example, with m_id=3 in the query string and field 12, the detail logged is
            // "3:12".
            SaveLog(Plugin.LogKeys.OperObject.ModelManage, Plugin.LogKeys.OperResult.Set, RequestHelper.RequestInt("m_id").ToString() + ":" + e.CommandArgument.ToString());
            BindData();
        }
        protected void test_CheckedChanged(object sender, EventArgs e)
        {

        }
        public void LoadBase()
        {
            // InitRequestViewState keeps the id so later postbacks can read it with
            // GetRequestViewState. A missing or non-numeric id leaves m_id at 0.
            int.TryParse(InitRequestViewState("id"), out m_id);
            if (m_id <= 0)
            {
                // The alert does not stop Page_Load, so BindData still runs and then finds no
                // model for id 0.
                Alert("请通过正确的途径进入本页面");
                return;
            }
         }

        public void BindData()
        {
            // Reads the id stored by LoadBase, which is why LoadBase must run first on the initial
            // request.
            int.TryParse(GetRequestViewState("id"), out m_id);
            m_ModelInfo = m_ModelManage.GetInfoById(m_id);
            if (m_ModelInfo == null)
            {
                Alert("请通过正确的途径进入本页面");
                return;
            }
            // Caches the loaded model for btnSubmit_Click to update.
            InitPageViewState("model", m_ModelInfo);
            m_strTitle = m_ModelInfo.Name + " 模型";

            txtModelName.Text = m_ModelInfo.Name;
            // Fields are filtered by this model's id and sorted by DisplayOrder.
            rptList.DataSource = m_ModelFieldManage.GetListByCondition(0, " and ModelId=" + m_id.ToString() + " ", "DisplayOrder");
            rptList.DataBind();
           
        }
    }
}
