/*
 * Edits or creates one plugin entry in the Plugin configuration store, and answers a JSON lookup
 * for one entry. Page_Load sends any request whose ac value contains "ajax" to AjaxMethod and
 * stops there. Otherwise the first load fills the form through LoadBase, which keeps the key in
 * view state. On submit, the stored entry is read back by that key and its name and enable slots
 * are overwritten, or a new five-slot entry is built when none exists. The result is then saved
 * and reported before the browser returns to the list page.
 */
namespace Qualatec.CMS.Web.Admin
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using Qualatec.CMS.Config;
    using Qualatec.CMS.Common;
    using Qualatec.CMS.Model;
    using Qualatec.CMS.Plugin;

    using Qualatec.CMS.Business;

    using Dt = Qualatec.Base.Common;
    using Newtonsoft.Json;
    using Qualatec.CMS.Web.UI;

    public class Plugin_save : Qualatec.CMS.Web.UI.BaseAdmin
    {
        protected string m_Title = "编辑插件信息";
        protected string m_strRefer = "Plugin_list.aspx";
        protected string m_ConfigTypeKey = "Plugin";
        protected string m_strAction = "";

        protected HtmlForm form1;
        protected Qualatec.Base.Control.TextBox txtPluginName;
        protected Qualatec.Base.Control.TextBox txtPluginKey;
        protected Qualatec.Base.Control.Literal litPluginKey;
        protected Qualatec.Base.Control.RadioButtonList rbtPluginEnable;
        protected Qualatec.Base.Control.Button btnSubmit;

        protected override void SubPageInit()
        {
            // Borrows the plugin list's permission key rather than having one of its own.
            m_strPagePermissionExtraKey = "Plugin_List";
        }

        protected void Page_Load(object sender, System.EventArgs e)
        {
            m_strAction = Dt.RequestHelper.RequestString("ac");
            if (m_strAction.IndexOf("ajax") > -1) {
                AjaxMethod();
                return;
            }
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
        protected void btnSubmit_Click(object sender, System.EventArgs e)
        {
            string strValidMsg = "插件名称";
            if (!PageAssist.CheckForm(this.txtPluginName, ref  strValidMsg))
            {
                this.Alert(strValidMsg);
                return;
            }
            // The key normally comes from the view state set in LoadBase. When the request carries
            // no PluginKey (the add case), the key typed into txtPluginKey is used instead.
            string txtKey = base.GetRequestViewState("PluginKey");
            if (Dt.RequestHelper.RequestString("PluginKey") =="")
            {
                txtKey = txtPluginKey.Text;
            }
            ArrayList mVarArray = SYSConfig.GetVarValue(txtKey, m_ConfigTypeKey);
            // The log entry is written before the save, whatever its outcome.
            base.SaveLog(LogKeys.OperObject.SystemFile, LogKeys.OperResult.UpData, txtKey);
            if (mVarArray != null && mVarArray.Count > 0)
            {
                // Entry slots are positional: 0 key, 1 name, 2 enable flag, 3 control URL, 4
                // control action. Only slots 1 and 2 are changed here, so the others keep their
                // stored values.
                mVarArray[1] = this.txtPluginName.Text.Trim();
                mVarArray[2] = this.rbtPluginEnable.SelectedValue;
                SubmitAlertAndThisNewLocation(SYSConfig.SaveVarValue(VarAray.GetPluginAttribute(), mVarArray, m_ConfigTypeKey), m_strRefer);
            }
            else
            {
                // An empty key with no existing entry saves nothing and just sends the browser
                // back to the list.
                if (txtKey != "")
                {
                    mVarArray = new ArrayList();
                    mVarArray.Add(txtKey.Trim());
                    mVarArray.Add(this.txtPluginName.Text.Trim());
                    mVarArray.Add(this.rbtPluginEnable.SelectedValue);
                    mVarArray.Add("");//PluginControlURL
                    mVarArray.Add("");//PluginControlAction
                    SubmitAlertAndThisNewLocation(SYSConfig.SaveVarValue(VarAray.GetPluginAttribute(), mVarArray, m_ConfigTypeKey), m_strRefer);
                    return;
                }
                ExecuteJs("window.location.href='" + m_strRefer + "'");
            }
        }
        public void LoadBase()
        {
            // Uses the same name that btnSubmit_Click reads back with GetRequestViewState.
            string txtPluginKey = InitRequestViewState("PluginKey");
            ArrayList mVarArray = SYSConfig.GetVarValue(txtPluginKey, m_ConfigTypeKey);

            if (mVarArray != null && mVarArray.Count > 0)
            {
                this.txtPluginKey.Text = mVarArray[0].ToString().Trim();
                this.txtPluginName.Text = mVarArray[1].ToString().Trim();
                this.rbtPluginEnable.SelectedValue = mVarArray[2].ToString().Trim();
            }
            else {
                 
                // No stored entry means add mode: the key box is enabled and marked required so
                // that a new key can be typed.
                m_Title = "新增插件";
                this.txtPluginKey.Enabled = true;
                this.litPluginKey.Visible = true;
                this.txtPluginKey.Attributes.Add("required", "1");
                this.txtPluginKey.Attributes.Add("prompt", "关键字");
            }
        }

        /// <summary>
        /// Only ac=ajax_get_plugindata is handled; any other ajax action matches no case and writes
        /// an empty JSON object.
        /// </summary>
        private void AjaxMethod() {
            Dictionary<string, object> _dictAjaxResult = new JavaScriptObject();
            Dictionary<string, object> _dictAjaxResultInfo = new JavaScriptObject();
            string sTemp = "";
            ArrayList _array;
            switch (m_strAction) {
                case "ajax_get_plugindata":
                     sTemp = Dt.RequestHelper.RequestString("key");
                     if (sTemp != "") {
                         _array = SYSConfig.GetVarValue(sTemp, m_ConfigTypeKey);
                         if (_array != null && _array.Count>0) {
                             for (int l = 0; l < _array.Count; l++)
                             {
                                 // Slots are returned keyed by index, so a five-slot entry gives
                                 // item keys "0" to "4" in stored order.
                                 _dictAjaxResultInfo.Add(l.ToString(), _array[l]); 
                             }
                             _dictAjaxResult.Add("item", _dictAjaxResultInfo);
                             _dictAjaxResult.Add("result", "1");
                             _dictAjaxResult.Add("msg", "ok");
                         } else {
                             // A result of -1 marks failure, and the message carries the requested
                             // key.
                             _dictAjaxResult.Add("result", "-1");
                             _dictAjaxResult.Add("msg", "没有获取到信息" + sTemp);
                         }
                     } else {
                         _dictAjaxResult.Add("result", "-1");
                         _dictAjaxResult.Add("msg", "参数有误");
                     }
                    break;
            }

            this.Response.Write(JavaScriptConvert.SerializeObject(_dictAjaxResult));
            this.End();
        }
    }
}
