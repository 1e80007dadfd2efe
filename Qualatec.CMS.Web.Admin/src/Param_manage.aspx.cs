/*
 * Admin page for editing system parameters, grouped by parameter type. On first load it runs any
 * delete requested in the query string, resolves the type id (falling back to 1) and keeps the
 * type in page view state. It then renders one form row per stored variable into ltFormItem, using
 * that literal's existing text as a format template. Submit reads posted "_VarValue"/"_VarName"
 * field pairs and saves them under the type's keyword, and two other buttons add a new type or a
 * new variable.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Qualatec.CMS.Common;
using Qualatec.CMS.Model;
using Qualatec.CMS.Config;
using Qualatec.CMS.Business;
using Qualatec.Base.Common;
using System.Text;
using Qualatec.Base;
using Newtonsoft.Json;
using Qualatec.CMS.Plugin;
using static Qualatec.CMS.Plugin.PermissionKeys;

namespace Qualatec.CMS.Web.Admin
{
    /// <summary>
    /// 系统参数设置
    /// </summary>
    public partial class Param_manage : Qualatec.CMS.Web.UI.BaseAdmin
    {

        /// <summary>
        /// Shared by every handler to look up and save parameter types.
        /// </summary>
        private ParamTypeManage oParamTypeManage = new ParamTypeManage();
        /// <summary>
        /// Type id parsed from "cid"; 0 means missing or non-numeric and is replaced by 1.
        /// </summary>
        protected int m_cid = 0;
        /// <summary>
        /// Built fresh on each request by LoadAllLink, because nothing persists it between
        /// requests.
        /// </summary>
        protected string m_linkStr = "";
        /// <summary>
        /// Together with m_varAppend this wraps a VarKey into the placeholder shown beside each
        /// row, e.g. key "SiteName" gives "{syssetting.SiteName}".
        /// </summary>
        private string m_varPre = "{syssetting.";
        private string m_varAppend = "}";

        protected override void SubPageInit()
        {
            // Viewing this page needs the parameter view permission.
            m_SubPagePermission = PermissionEnum.Param_Manage_View;
        }

        #region 事件

        protected void Page_Load(object sender, EventArgs e)
        {
            // Postbacks skip LoadBase and rely on the "ParamTypeInfo" object kept in page view
            // state.
            if (!IsPostBack)
            {
                LoadBase();

            }
            // Runs on postbacks as well, since m_linkStr is not kept between requests.
            LoadAllLink();

        }

        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            // Saves a rename only when the name changed, then stores the object again so later
            // reads in this handler see the new name.
            if (txtName.Text.Trim() != ((ParamTypeInfo)GetPageViewState("ParamTypeInfo")).Name)
            {
                ParamTypeInfo oParamTypeInfo = (ParamTypeInfo)GetPageViewState("ParamTypeInfo");
                oParamTypeInfo.Name = txtName.Text.Trim();
                oParamTypeManage.Save(oParamTypeInfo);

                InitPageViewState("ParamTypeInfo", oParamTypeInfo);

            }

            string key = "";
            ArrayList oVarAtt;
            // Every posted field whose name contains "_VarValue" after at least one character is
            // one editable variable, e.g. "SiteName_VarValue" yields key "SiteName", with its
            // label read from "SiteName_VarName".
            foreach (string item in this.Request.Form.AllKeys)
            {
                key = item;
                if (key.IndexOf("_VarValue") > 0)
                {
                    oVarAtt = new ArrayList();

                    oVarAtt.Add(key.Replace("_VarValue", ""));
                    // The hidden "_VarName" field written by creatOneItem must be posted alongside
                    // the value.
                    oVarAtt.Add(Request.Form[key.Replace("_VarValue", "_VarName")].ToString());
                    oVarAtt.Add(Request.Form[key].ToString());
                    // The list is positional against VarAray.GetVarAttribute(): key, name, value.
                    SYSConfig.SaveVarValue(VarAray.GetVarAttribute(), oVarAtt, ((ParamTypeInfo)GetPageViewState("ParamTypeInfo")).KeyWord);

                }
            }

            SaveLog(LogKeys.OperObject.Param, LogKeys.OperResult.Edit);

            // Redirects back to the same type so the page reloads with the saved values.
            SubmitAlertAndThisNewLocation(Qualatec.Base.EnumSubmitResult.OperateSuccess, "Param_manage.aspx?cid=" + ((ParamTypeInfo)GetPageViewState("ParamTypeInfo")).ParamTypeId.ToString());
        }

        protected void btnpithyType_Click(object sender, EventArgs e)
        {
            // Field labels handed by reference to CheckForm; whatever strErr holds afterwards is
            // shown in the alert.
            string strErr = "类型名或关键字";


            // Short-circuits, so the keyword is checked only when the name passes.
            if (!PageAssist.CheckForm(this.txtTypeName, ref strErr) || !PageAssist.CheckForm(this.txtTypeKeyWords, ref strErr))
            {
                Alert(strErr);
            }
            else
            {
                ParamTypeInfo opt = new ParamTypeInfo();
                // Types added here are always flagged as system parameters.
                opt.IsSysParam = true;
                opt.KeyWord = txtTypeKeyWords.Text.Trim();
                opt.Name = txtTypeName.Text.Trim();

                // The log entry is written before the save result is known.
                SaveLog(LogKeys.OperObject.Param, LogKeys.OperResult.Add);

                // The redirect's cid is read after Save runs, so it carries whatever id the object
                // holds at that point.
                SubmitAlertAndThisNewLocation(oParamTypeManage.Save(opt), "Param_manage.aspx?cid=" + opt.ParamTypeId.ToString());

            }
        }

        protected void btnpithyParam_Click(object sender, EventArgs e)
        {
            string strErr = "参数名 、关键字或参数值";

            if (!PageAssist.CheckForm(txtVarName, ref strErr) || !PageAssist.CheckForm(this.txtVarKey, ref strErr) || !PageAssist.CheckForm(this.txtVarValue, ref strErr))
            {
                Alert(strErr);
            }
            else
            {
                // The target type comes from the dropdown, not from the type currently shown.
                ParamTypeInfo opt = new ParamTypeManage().GetInfoById(Qualatec.Base.Common.TypeHelper.ParseInt(ddlType.SelectedValue));
                ArrayList Al = new ArrayList();
                Al = SYSConfig.GetVarValue(txtVarKey.Text.Trim(), opt.KeyWord);
                // A non-null result means the key already exists in that type, so duplicates are
                // refused.
                if (Al != null)
                {
                    Alert("操作出错，要添加的参数“" + txtVarKey.Text.Trim() + "”已经存在。");
                }
                else
                {
                    Al = new ArrayList();
                    // Same positional order as in btnSubmit_Click, extended with the input type
                    // and the delete flag.
                    Al.Add(txtVarKey.Text);
                    Al.Add(txtVarName.Text);
                    Al.Add(txtVarValue.Text);
                    Al.Add(rbtValType.SelectedValue);
                    Al.Add("true"); // VarDelType, the fifth of VarAray.GetVarAttribute(): an added parameter can be deleted

                    SubmitAlertAndThisNewLocation(SYSConfig.SaveVarValue(VarAray.GetVarAttribute(), Al, opt.KeyWord), "Param_manage.aspx?cid=" + opt.ParamTypeId.ToString());
                }

            }
        }
        #endregion

        #region 方法
        /// <summary>
        /// 加载基本参数
        /// </summary>
        public void LoadBase()
        {
            // Any delete in the query string is handled first, before the page loads its type.
            DelParam();
            // A missing or unparsable cid leaves m_cid at 0, which the next branch turns into type
            // 1.
            int.TryParse(InitRequestViewState("cid"), out m_cid);
            if (m_cid == 0)
            {
                m_cid = 1;
                InitPageViewState("cid", "1");
            }
            ParamTypeInfo oParamTypeInfo = oParamTypeManage.GetInfoById(m_cid);

            InitPageViewState("ParamTypeInfo", oParamTypeInfo);

            // Null when no type matches the id; the page then alerts and returns, leaving the
            // dropdown and radio list unbound.
            if (GetPageViewState("ParamTypeInfo") != null)
            {
                txtName.Text = ((ParamTypeInfo)GetPageViewState("ParamTypeInfo")).Name;
                LoadFormItem((ParamTypeInfo)GetPageViewState("ParamTypeInfo"));
            }
            else
            {
                Alert("请通过正确的路径访问页面");
                return;
            }
            //绑定所有类型到下拉列表框
            ddlType.DataSource = oParamTypeManage.GetListByCondition(0, "", "ParamTypeId");
            ddlType.DataTextField = "Name";
            ddlType.DataValueField = "ParamTypeId";
            ddlType.DataBind();


            //绑定变量类型选项  
            rbtValType.DataSource = PageAssist.GetAllVarInputType();
            rbtValType.DataTextField = "Key";
            rbtValType.DataValueField = "Value";
            rbtValType.DataBind();
            rbtValType.SelectedIndex = 0;


        }
        #region 动态创建表单
        /// <summary>
        /// 动态创建表单输入项
        /// </summary>
        /// <param name="oParamTypeInfo">参数类型信息</param>
        public void LoadFormItem(ParamTypeInfo oParamTypeInfo)
        {

            string strOldValue = ltFormItem.Text;
            StringBuilder sbr = new StringBuilder();
            string ovarType = "text";

            if (oParamTypeInfo != null)
            {
                // Rows come from the "//items" nodes of the configuration stored under the type's
                // keyword.
                DataTable dataTable = SYSConfig.GetDataSource(oParamTypeInfo.KeyWord, "//items");
                ovarType = "text";

                if (dataTable != null && dataTable.Rows.Count > 0)
                {
                    foreach (DataRow TempRow in dataTable.Rows)
                    {
                        // Defaults to "text"; the empty catch also covers rows without a VarType
                        // column.
                        ovarType = "text";
                        try
                        {
                            if (TempRow["VarType"].ToString() != "")
                            {
                                ovarType = TempRow["VarType"].ToString();
                            }
                        }
                        catch { }
                        // ltFormItem.Text is left unchanged until after the loop, so every row
                        // formats against the same template.
                        sbr.Append(creatOneItem(ovarType, TempRow, oParamTypeInfo));
                        sbr.Append(System.Environment.NewLine);

                    }
                    // Replaces the template with the generated rows; with no rows the literal is
                    // cleared instead.
                    ltFormItem.Text = sbr.ToString();
                }
                else
                    ltFormItem.Text = "";
            }
            else
                ltFormItem.Text = "";
        }

        public string creatOneItem(string ovarType, DataRow TempRow, ParamTypeInfo oParamTypeInfo)
        {
            string strtmp = "";
            string varTemp = this.m_varPre + TempRow["VarKey"].ToString() + this.m_varAppend;

            // "textarea" and "radio" get their own inputs and anything else gets a text box. In
            // every case format slot {0} is the name plus a hidden "_VarName" field, {1} the
            // "_VarValue" input, {2} the placeholder and {3} the advanced-dialog and delete links.
            switch (ovarType)
            {
                case "textarea":
                    // The delete link carries DeleteToken, which DelParam compares before
                    // deleting, and asks for confirmation in the browser.
                    strtmp = string.Format(ltFormItem.Text, TempRow["VarName"].ToString() + FormAssist.Addhidden(TempRow["VarKey"].ToString() + "_VarName", TempRow["VarKey"].ToString() + "_VarName", TempRow["VarName"].ToString()), FormAssist.Addtextarea(TempRow["VarKey"].ToString() + "_VarValue", TempRow["VarKey"].ToString() + "_Id", 4, 20, TempRow["VarValue"].ToString(), null), varTemp, "<a  href=\"javascript:show_dialog('Param_save.aspx?cid=" + oParamTypeInfo.ParamTypeId.ToString() + "&VarKey=" + TempRow["VarKey"].ToString() + "',500,280);\">高级</a>&nbsp;|&nbsp;<a  href=\"Param_manage.aspx?cid=" + oParamTypeInfo.ParamTypeId.ToString() + "&VarKey=" + TempRow["VarKey"].ToString().Trim() + " &action=del&token=" + DeleteToken + "\" onclick=\"return confirm('你确定要删除变量吗？');\">删除</a>");
                    break;
                case "radio":
                    List<JavaScriptObject> ridioList = new List<JavaScriptObject>();

                    JavaScriptObject jpTrue = new JavaScriptObject();
                    jpTrue.Add(HtmlAttributeKey.RadioShowName, "是");
                    jpTrue.Add(HtmlAttributeKey.RadioValue, "true");
                    JavaScriptObject jpFalse = new JavaScriptObject();
                    jpFalse.Add(HtmlAttributeKey.RadioShowName, "否");
                    jpFalse.Add(HtmlAttributeKey.RadioValue, "false");

                    // Only a value that trims and lowercases to "true" checks "是"; any other
                    // value, empty included, checks "否".
                    if (TempRow["VarValue"].ToString().Trim().ToLower() == "true")
                    {
                        jpTrue.Add(HtmlAttributeKey.Radiochecked, "true");
                    }
                    else
                    {
                        jpFalse.Add(HtmlAttributeKey.Radiochecked, "true");
                    }

                    ridioList.Add(jpTrue);
                    ridioList.Add(jpFalse);

                    strtmp = string.Format(ltFormItem.Text, TempRow["VarName"].ToString() + FormAssist.Addhidden(TempRow["VarKey"].ToString() + "_VarName", TempRow["VarKey"].ToString() + "_VarName", TempRow["VarName"].ToString()), FormAssist.Addradion(TempRow["VarKey"].ToString() + "_VarValue", ridioList), varTemp, "<a  href=\"javascript:show_dialog('Param_save.aspx?cid=" + oParamTypeInfo.ParamTypeId.ToString() + "&VarKey=" + TempRow["VarKey"].ToString() + "',500,280);\">高级</a>&nbsp;|&nbsp;<a  href=\"Param_manage.aspx?cid=" + oParamTypeInfo.ParamTypeId.ToString() + "&VarKey=" + TempRow["VarKey"].ToString().Trim() + " &action=del&token=" + DeleteToken + "\" onclick=\"return confirm('你确定要删除变量吗？');\">删除</a>");
                    break;
                default:
                    strtmp = string.Format(ltFormItem.Text, TempRow["VarName"].ToString() + FormAssist.Addhidden(TempRow["VarKey"].ToString() + "_VarName", TempRow["VarKey"].ToString() + "_VarName", TempRow["VarName"].ToString()), FormAssist.Addtext(TempRow["VarKey"].ToString() + "_VarValue", TempRow["VarKey"].ToString() + "_Id", TempRow["VarValue"].ToString(), null), varTemp, "<a  href=\"javascript:show_dialog('Param_save.aspx?cid=" + oParamTypeInfo.ParamTypeId.ToString() + "&VarKey=" + TempRow["VarKey"].ToString() + "',500,280);\">高级</a>&nbsp;|&nbsp;<a  href=\"Param_manage.aspx?cid=" + oParamTypeInfo.ParamTypeId.ToString() + "&VarKey=" + TempRow["VarKey"].ToString().Trim() + " &action=del&token=" + DeleteToken + "\" onclick=\"return confirm('你确定要删除变量吗？');\">删除</a>");
                    break;
            }

            return strtmp;
        }
        #endregion
        /// <summary>
        /// 加载所有参数
        /// </summary>
        public void LoadAllLink()
        {
            foreach (ParamTypeInfo item in oParamTypeManage.GetListByCondition(0, "", "ParamTypeId"))
            {
                // Appends one link per type, e.g. types 1 "A" and 2 "B" give " | <a…>A</a> |
                // <a…>B</a>", and a closing " | " follows the loop.
                this.m_linkStr += " | <a href=\"Param_manage.aspx?cid=" + item.ParamTypeId.ToString() + "\" >" + item.Name + "</a>";

            }
            this.m_linkStr += " | ";


        }
        /// <summary>
        /// 删除参数
        /// </summary>
        public void DelParam()
        {
            string type = Qualatec.Base.Common.RequestHelper.RequestString("action");

            // Without an "action" parameter nothing is deleted.
            if (Qualatec.Base.Common.TypeHelper.IsEmpty(type))
                return;

            switch (type)
            {
                case "del":
                    // Passes whether the token matches the DeleteToken embedded in the delete
                    // links and the user holds the Del permission.
                    AlertForNoPermission(Qualatec.Base.Common.RequestHelper.RequestString("token") == DeleteToken && m_IAdminUser.CheckUserPermission(PermissionEnum.Del));
                    ArrayList varAttribute = new ArrayList();
                    varAttribute.Add(Qualatec.Base.Common.RequestHelper.RequestString("VarKey"));
                    ParamTypeInfo opt = new ParamTypeInfo();
                    // The type is looked up from the request's cid directly, not from m_cid.
                    opt = oParamTypeManage.GetInfoById(Qualatec.Base.Common.RequestHelper.RequestInt("cid"));
                    // Only the variable key is passed, scoped by the type's keyword.
                    SubmitAlert(SYSConfig.DelConfigValue(varAttribute, opt.KeyWord));
                    break;
            }
        }

        #endregion
    }
}
