/*
 * Builds and saves the editing form for one category of configuration variables, chosen by the
 * `cid` request value. On the first request, `Page_Load` calls `LoadBase`. `LoadBase` first
 * handles any delete action, then resolves the category and stores its `ParamTypeInfo` in view
 * state. It then has `LoadFormItem` and `creatOneItem` render one row per variable, using the
 * literal's existing text as the format template. On every request `LoadAllLink` rebuilds the
 * category links. On submit, `btnSubmit_Click` saves each posted `<key>_VarValue` field under the
 * keyword of the `ParamTypeInfo` kept in view state.
 */
using System;
using System.Data;
using System.Collections;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using System.Text;
using Newtonsoft.Json;
using Qualatec.CMS.Model;
using Qualatec.CMS.Business;
using Qualatec.CMS.Config;
using Qualatec.CMS.Common;
using Qualatec.CMS.Plugin;
using Qualatec.Base.Common;
using Qualatec.Base;
using Qualatec.Base.Control;
using Qualatec.CMS.Web.UI;

namespace Qualatec.CMS.Web.Admin
{
    public partial class admin_setting : BaseAdmin
    {

        #region 加载页面时的权限控制
        
        /// <summary>
        /// 页面通用权限编号
        /// </summary>
        protected override void SubPageInit()
        {
            m_SubPagePermission = PermissionKeys.PermissionEnum.SystemManage_SysParam;
        }
        #endregion



        #region 变量
        /// <summary>
        /// Category id read from the `cid` request value; 0 after a failed parse is turned into 1
        /// by `LoadBase`.
        /// </summary>
        protected int m_cid = 0;
        private ParamTypeManage oParamTypeManage = new ParamTypeManage();
        /// <summary>
        /// Link markup is appended to on every request, postbacks included, so it starts empty each
        /// time.
        /// </summary>
        protected string m_linkStr = "";
        /// <summary>
        /// Prefix and suffix wrap a `VarKey` to show its template placeholder, e.g. key `SiteName`
        /// is shown as `[$SiteName]`.
        /// </summary>
        private string m_varPre = "[$";
        private string m_varAppend = "]";

        protected string m_title = "系统设置";
        #endregion


        #region 事件操作

        #region 加载页面时的权限控制
        protected void Page_Load(object sender, EventArgs e)
        {
            // Delete handling and form building happen only on the first load; a postback relies
            // on the `ParamTypeInfo` saved in view state then.
            if (!IsPostBack)
            {
                LoadBase();
            }
            LoadAllLink();
        }
        #endregion

        protected void btnSubmit_Click(object sender, EventArgs e)
        {

            string m_key, m_value;
            ArrayList a;
            foreach (string m_Pagekey in Request.Form.AllKeys)
            {   //遍历Post的数据
                m_key = m_Pagekey;
                m_value = Request.Form[m_key].ToString();

                // `IndexOf` > 0 needs at least one character before the suffix, so a field named
                // just `_VarValue` is skipped; the suffix may appear anywhere in the name.
                if (m_key.IndexOf("_VarValue") > 0)
                {
                    //保存变量值
                    a = new ArrayList();
                    a.Add(m_key.Replace("_VarValue", ""));//变量的key
                    // Reads the hidden `<key>_VarName` field written by `creatOneItem`; if that
                    // field was not posted, `ToString` on null throws.
                    a.Add(Request.Form[m_key.Replace("_VarValue", "_VarName")].ToString());//变量的名称
                    a.Add(Request.Form[m_key].ToString());//变量的值
                    // One save call per posted variable, each holding key, name and value in that
                    // order.
                    SYSConfig.SaveVarValue(VarAray.GetVarAttribute(), a, ((ParamTypeInfo)GetPageViewState("ParamTypeInfo")).KeyWord);
                }
            }
            SaveLog(LogKeys.OperObject.SysteParam, LogKeys.OperResult.Edit);

            // Sends the user back to the same category after saving.
            SubmitAlertAndThisNewLocation(EnumSubmitResult.DefaultResult, "admin_setting.aspx?cid=" + ((ParamTypeInfo)GetPageViewState("ParamTypeInfo")).ParamTypeId.ToString());
        }

        #endregion

        #region 用户控制方法
        public void LoadBase()
        {
            DelParam();
            // `TryParse` leaves 0 for a missing or non-numeric `cid`, which selects category 1
            // below.
            int.TryParse(InitRequestViewState("cid"), out m_cid);
            if (m_cid == 0)
            {
                m_cid = 1;
                // Writes the default back so later reads of `cid` from view state agree with
                // `m_cid`.
                InitPageViewState("cid", "1");
            }
            else if (m_cid == 2)
            {
                m_title = "模板变量管理";
            }

            ParamTypeInfo oParamTypeInfo = oParamTypeManage.GetInfoById(m_cid);
            InitPageViewState("ParamTypeInfo", oParamTypeInfo);
            // The value is read back from view state, so a null lookup result leads to the alert
            // instead of a form.
            if (GetPageViewState("ParamTypeInfo") != null)
            {
                LoadFormItem((ParamTypeInfo)GetPageViewState("ParamTypeInfo"));
            }
            else
            {
                Alert("请通过正确的路径访问页面");
            }

        }

        //加载表单

        public void LoadFormItem(ParamTypeInfo oParamTypeInfo)
        {
            string ThisFormHtml = ltFormItem.Text;
            StringBuilder i_sb_Html = new StringBuilder();
            //设置页面的表单加载模式
            string LoadFormItemType = "text";

            if (oParamTypeInfo != null)
            {

                // Each row of the `//items` query is one variable with columns such as `VarKey`,
                // `VarName`, `VarValue`, `VarType` and `VarDelType`.
                DataTable itemSource = SYSConfig.GetDataSource(oParamTypeInfo.KeyWord, "//items");
                LoadFormItemType = "text";
                if (itemSource != null && itemSource.Rows.Count > 0)
                {
                    foreach (DataRow TempRow in itemSource.Rows)
                    {
                        // Reset per row so one row's type does not carry over to the next.
                        LoadFormItemType = "text";

                        //修改表单的加载模式，确认是否有这个键
                        try
                        {
                            if (TempRow["VarType"].ToString() != "")
                            {
                                LoadFormItemType = TempRow["VarType"].ToString();
                            }
                        }
                        catch//可能属性不纯在
                        {

                        }
                        //处理HTML
                        i_sb_Html.Append(creatOneItem(LoadFormItemType, TempRow, oParamTypeInfo));
                        i_sb_Html.Append(Environment.NewLine);
                    }
                    // The literal's original text is the per-row template read by `creatOneItem`,
                    // so it must be replaced only after every row is built.
                    ltFormItem.Text = i_sb_Html.ToString();
                }
                else
                    ltFormItem.Text = "";
            }
            else
                ltFormItem.Text = "";
        }
        public string creatOneItem(string ovarType, DataRow TempRow, ParamTypeInfo oParamTypeInfo)
        {

            string ThisFormHtml = "";
            //数据处理
            string varhtml = m_varPre + TempRow["VarKey"].ToString() + m_varAppend;
            // Label text plus a hidden `<key>_VarName` field, so the name is posted back alongside
            // the value.
            string varname = TempRow["VarName"].ToString() + FormAssist.Addhidden(TempRow["VarKey"].ToString() + "_VarName", TempRow["VarKey"].ToString() + "_VarName", TempRow["VarName"].ToString());
            // The delete link is left out when `VarDelType` is false.
            string vardelstring = GetDelString(oParamTypeInfo.ParamTypeId.ToString(), TempRow["VarKey"].ToString(), TempRow["VarDelType"].ToString());

            // The key is escaped because it is placed in a query string.
            string vargaojie = "<a  href=\"Param_save.aspx?cid=" + oParamTypeInfo.ParamTypeId.ToString() + "&VarKey=" + Microsoft.JScript.GlobalObject.escape(TempRow["VarKey"].ToString()) + "\">高级</a>&nbsp;";

            // Template slots: {0} label, {1} input, {2} placeholder, {3} advanced and delete
            // links.
            switch (ovarType)
            {
                case "textarea":
                    ThisFormHtml = string.Format(ltFormItem.Text, varname, FormAssist.Addtextarea(TempRow["VarKey"].ToString() + "_VarValue", TempRow["VarKey"].ToString() + "_Id", 4, 20, TempRow["VarValue"].ToString()), varhtml, (vargaojie + vardelstring));

                    break;
                case "radio":
                    List<JavaScriptObject> lO = new List<JavaScriptObject>();
                    JavaScriptObject oJ = new JavaScriptObject();
                    oJ.Add(HtmlAttributeKey.RadioShowName, "是");
                    oJ.Add(HtmlAttributeKey.RadioValue, "true");

                    JavaScriptObject oJ2 = new JavaScriptObject();
                    oJ2.Add(HtmlAttributeKey.RadioShowName, "否");
                    oJ2.Add(HtmlAttributeKey.RadioValue, "false");

                    // Only "true", ignoring case and surrounding spaces, checks 是; any other value
                    // checks 否.
                    if (TempRow["VarValue"].ToString().Trim().ToLower() == "true")
                        oJ.Add(HtmlAttributeKey.Radiochecked, "true");
                    else
                        oJ2.Add(HtmlAttributeKey.Radiochecked, "true");
                    lO.Add(oJ);
                    lO.Add(oJ2);
                    ThisFormHtml = string.Format(ltFormItem.Text, varname, FormAssist.Addradion(TempRow["VarKey"].ToString() + "_VarValue", lO), varhtml, (vargaojie + vardelstring));
                    break;
                case "PSN":
                    // Here the input id is the bare key, and a directory picker is added for keys
                    // containing `PSN`.
                    ThisFormHtml = string.Format(ltFormItem.Text, varname, FormAssist.Addtext(TempRow["VarKey"].ToString() + "_VarValue", TempRow["VarKey"].ToString(), TempRow["VarValue"].ToString()) + GetPSNSelect(TempRow["VarKey"].ToString()), varhtml, (vargaojie + vardelstring));
                    break;
                case "PSNURL":
                    ThisFormHtml = string.Format(ltFormItem.Text, varname, FormAssist.Addtext(TempRow["VarKey"].ToString() + "_VarValue", TempRow["VarKey"].ToString(), TempRow["VarValue"].ToString()), varhtml, (vargaojie + vardelstring));

                    break;
                default:
                    // Covers `text` and any unrecognised type; the input id is `<key>_Id`.
                    ThisFormHtml = string.Format(ltFormItem.Text, varname, FormAssist.Addtext(TempRow["VarKey"].ToString() + "_VarValue", TempRow["VarKey"].ToString() + "_Id", TempRow["VarValue"].ToString()), varhtml, (vargaojie + vardelstring));

                    break;
            }

            return ThisFormHtml;
        }
        public void LoadAllLink()
        {
            foreach (ParamTypeInfo info in oParamTypeManage.GetListByCondition(0, "", "ParamTypeId"))
            {
                m_linkStr += " | <a href=\"admin_setting.aspx?cid=" + info.ParamTypeId.ToString() + "\" >" + info.Name + "</a>";
            }
            // Closing separator so the list reads " | A | B | ".
            m_linkStr += " | ";
        }

        public void DelParam()
        {
            string strTemp = RequestHelper.RequestString("action");
            if (TypeHelper.IsEmpty(strTemp))
                return;
            // Only the `del` action does anything; other values are ignored.
            switch (strTemp)
            {
                case "del":
                    // The token must match `DeleteToken`, the same value `GetDelString` places in
                    // each delete link.
                    AlertForNoPermission(RequestHelper.RequestString("token") == DeleteToken);
                    ArrayList arry = new ArrayList();
                    arry.Add(RequestHelper.RequestString("VarKey"));
                    ParamTypeInfo oParamTypeInfo = new ParamTypeInfo();
                    // The category comes straight from the request because `LoadBase` has not
                    // resolved `cid` yet when this runs.
                    oParamTypeInfo = oParamTypeManage.GetInfoById(RequestHelper.RequestInt("cid"));
                    SubmitAlert(SYSConfig.DelConfigValue(arry, oParamTypeInfo.KeyWord));
                    break;
            }
        }
        //获取文件路径选择
        public string GetPSNSelect(string strid)
        {
            if (strid.Contains("PSN"))
            {
                // Cuts at the last `PSN`, e.g. `UploadPSN` gives `Upload` and `PSNRootPSN` gives
                // `PSNRoot`, which becomes the `setid` of the picker.
                strid = strid.Remove(strid.LastIndexOf("PSN"));
            }
            else
                return "";
            return "<a href=\"javascript:show_dialog('../AdminSelect.aspx?roottype=psn&extname=&setid=" + strid + "&selpath=',450,230,'选择资源发布点');\">选择目录</a>";
        }
        public string GetDelString(string ParamTypeId, string strkey, string strdelType)
        {
            // "false", ignoring case and surrounding spaces, hides the link; any other value,
            // including empty, shows it.
            if (strdelType.ToLower().Trim() == "false")
                return "";
            else
                return "|&nbsp;<a  href=\"admin_setting.aspx?cid=" + ParamTypeId + "&VarKey=" + strkey + " &action=del&token=" + DeleteToken + "\" onclick=\"return confirm('你确定要删除变量吗？');\">删除</a>";
        }
        #endregion


    }
}
