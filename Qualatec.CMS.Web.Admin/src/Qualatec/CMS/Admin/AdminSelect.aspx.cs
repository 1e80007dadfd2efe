/*
 * Admin picker page that fills a root drop-down list according to the roottype query value.
 * Page_Load stores roottype and setid on every request. On first load LoadBase switches on the
 * lower-cased type: template roots from TempleteConfig, one entry per PSN record, or a single
 * system-root entry. Every branch shows filepanel, including unknown types, which leave the list
 * unfilled.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Qualatec.Base.Common;
using Qualatec.Base.Control;
using Qualatec.CMS.Business;
using Qualatec.CMS.Model;
using Qualatec.CMS.Web.UI;
using Qualatec.CMS.Controls;
using PSNManage = Qualatec.CMS.Business.PSNManage;
using PSNInfo = Qualatec.CMS.Model.PSNInfo;
using Qualatec.CMS.Config;

namespace Qualatec.CMS.Admin
{
    public class AdminSelect : Qualatec.CMS.Web.UI.BaseAdmin
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.HtmlControls.HtmlGenericControl filepanel;
        protected Qualatec.Base.Control.DropDownList ddlRoot;
        protected Qualatec.CMS.Controls.HiddenField hidroottype;
        protected Qualatec.CMS.Controls.HiddenField hidsetid;
        protected Qualatec.CMS.Controls.HiddenField hidselpath;
        protected Qualatec.CMS.Controls.HiddenField hidextname;
        protected Qualatec.Base.Control.TextBox selectpath;

        protected string m_strSetId = "";
        protected string m_strAction = "";
        protected string m_strRootType = "";
        /// <summary>
        /// Set only in the templete branch; it stays empty for the other root types.
        /// </summary>
        protected string m_strRootTypeName = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            this.m_strRootType = RequestHelper.RequestString("roottype");
            this.m_strSetId = RequestHelper.RequestString("setid");
            if (!IsPostBack)
            {
                LoadBase();
            }
        }
        protected void btnSubmit_Click(object sender, EventArgs e)
        {

        }

        public void LoadBase() { 
            // ToLower makes the match case-insensitive, so roottype=PSN selects the psn case.
            switch (m_strRootType.ToLower()) { 
                case "templete":
                    filepanel.Visible = true;
                    this.ddlRoot.DataSource = TempleteConfig.GetTempelteRoot;
                    this.ddlRoot.DataBind();
                    this.m_strRootTypeName = "模板选择";
                    break;// 模板路径选择
                case "psn":
                    filepanel.Visible = true;
                    // PSN records are read with 0, an empty filter and ascending psnid order.
                    List<PSNInfo> psnlist = new PSNManage().GetListByCondition(0, "", " psnid asc");
                    // The items are cleared before new ones are added, so the list holds only the
                    // PSN entries.
                    this.ddlRoot.Items.Clear();
                    foreach (PSNInfo n in psnlist) {
                        // Each item's value packs id and root as "psnid|Root", so a reader must
                        // split on the bar; for example, id 3 with root /html gives "3|/html".
                        this.ddlRoot.Items.Add(new ListItem(n.Name, n.psnid + "|" + n.Root));
                    }
                    this.ddlRoot.DataBind();
                    break;
                case "root":
                    filepanel.Visible = true;
                    this.ddlRoot.Items.Clear();
                    // This branch offers exactly one choice, whose value is "/".
                    this.ddlRoot.Items.Add(new ListItem("系统根目录", "/"));
                    this.ddlRoot.DataBind();
                    break;
                default:
                    filepanel.Visible = true;
                    break;
            }
        }
    }
}
