/*
 * Add and edit page for an extra publish entry of a node. Page_Load finds the record id and node
 * id, takes the node id from the stored record when there is one, and checks node permission. On
 * the first load LoadData fills the form, or suggests a page name for a new entry. Submit
 * validates the input, takes the record that LoadData put in view state or creates a new one,
 * rebuilds the template path, works out the URL and saves, then redirects to the node's list.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Qualatec.CMS.Model;
using Qualatec.CMS.Business;
using Qualatec.CMS.Plugin;
using Qualatec.CMS.Config;
using Qualatec.CMS.Common;
using Qualatec.Base.Common;
namespace Qualatec.CMS.Web.Admin
{
    public partial class NodeAddionalPub_save : UI.BaseAdmin
    {
        #region 私有字段
        /// <summary>
        /// LoadData sets this to true only for a new entry on a known node.
        /// </summary>
        protected bool m_IsAdd=false;
        protected string m_strTitle = "结点附加发布管理";
        protected int m_Id=0;
        protected int m_intNodeId = 0;
        private NodeAddionalPubManage oNodeAddionalPubManage = new NodeAddionalPubManage();
        private NodeAddionalPubInfo oNodeAddionalPubInfo = new NodeAddionalPubInfo();
        #endregion
        #region 私有方法
        protected override void SubPageInit()
        {
            this.m_SubPagePermission = PermissionKeys.PermissionEnum.SaveNodeAddionalPub;
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            // A missing or non-numeric id reads as 0, which means a new record; an existing record's
            // own node id drives the per-node permission check below.
            m_Id = RequestHelper.RequestInt("id",0);
            // This request value can be replaced below by the node id of the record being edited.
            m_intNodeId = RequestHelper.RequestInt("nodeid", 0);
            if (m_Id > 0)
            {
                // If no record has this id, m_intNodeId keeps the value from the request.
                NodeAddionalPubInfo oRecord = oNodeAddionalPubManage.GetInfoById(m_Id);
                if (oRecord != null)
                {
                    m_intNodeId = oRecord.NodeId;
                }
            }
            // The node permission check runs whenever a node id is known.
            if (m_intNodeId > 0)
            {
                this.AlertForNoPermission(this.CheckIsHavePermission(m_intNodeId));
            }
            // LoadData runs only on the first request; on later requests the controls and view
            // state carry the values.
            if (!IsPostBack)
            {
                LoadBase();
                LoadData();
            }
        }
        protected void lbtnDelete_Click(object sender, EventArgs e)
        {          
            LinkButton obj = (LinkButton)sender;
            int intId = 0;           
            // A non-numeric argument gives id 0.
            int.TryParse(obj.CommandArgument, out intId);
            this.SubmitAlertDelete(oNodeAddionalPubManage.DeleteInfoById(intId));
            LoadBase();
        }
       
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            // The checks run in order; the first one that fails shows its alert and nothing is
            // saved.
            if (txtPubName.Text == "")
            {
                this.Alert("发布名不能为空");
            }
            else if (txtPageName.Text == "")
            {
                this.Alert("发布文件名不能为空");
            }
            else if (!CommonRegex.MatchExtFile(txtPageName.Text).Success)
            {
                this.Alert(" 请填写发布文件名后缀");
            }
            else if (txtTemplate.Text == "")
            {
                this.Alert("套用模板不能为空");
            }
            else
            {
                // "model" is present only when LoadData found an existing record. Otherwise a new
                // record is created and takes the node id from the request.
                oNodeAddionalPubInfo = (NodeAddionalPubInfo)this.GetPageViewState("model");
                if (oNodeAddionalPubInfo!=null )
                {
                    oNodeAddionalPubInfo.UpdateTime = base.GetAdminAddTime;
                    oNodeAddionalPubInfo.UpdateUserId = base.mUserBaseInfo.UserBaseId;
                }
                else
                {
                    oNodeAddionalPubInfo = new NodeAddionalPubInfo();
                    oNodeAddionalPubInfo.AddTime = base.GetAdminAddTime;
                    oNodeAddionalPubInfo.AddUserId  = base.mUserBaseInfo.UserBaseId;
                    oNodeAddionalPubInfo.UpdateTime = base.GetAdminAddTime;
                    oNodeAddionalPubInfo.UpdateUserId = base.mUserBaseInfo.UserBaseId;
                    oNodeAddionalPubInfo.NodeId = m_intNodeId;
                }
                oNodeAddionalPubInfo.Root = "";
                // Joins the root and the template path, then collapses doubled slashes. For
                // example, root "tpl" with "a.html" gives "/tpl/a.html", root "tpl" with "/a.html"
                // also gives "/tpl/a.html", and an empty root with "a.html" gives "/a.html".
                oNodeAddionalPubInfo.Template = ("/" +txtTemplateRoot.Value+ "/"+ txtTemplate.TextFilterSQL).Replace("//","/");
                oNodeAddionalPubInfo.PageName = txtPageName.TextFilterSQL;
                oNodeAddionalPubInfo.PubName = txtPubName.TextFilterSQL;
                oNodeAddionalPubInfo.SelfPSN = txtSelfPSN.TextFilterSQL;
                oNodeAddionalPubInfo.SelfPSNURL = txtSelfUrl.TextFilterSQL;
                oNodeAddionalPubInfo.Intro = txtIntro.TextFilterSQL;
                // The URL comes from the entry's own PSN URL if there is one; otherwise from the
                // node's HtmlUrl; otherwise from the system default. In each case the page name is
                // appended after a slash.
                if (oNodeAddionalPubInfo.SelfPSNURL != "")
                {
                    oNodeAddionalPubInfo.Url = new PSNManage().GetPSNURLByPSNUrl(oNodeAddionalPubInfo.SelfPSNURL) +"/" +oNodeAddionalPubInfo.PageName;
                }
                else
                {
                    NodeInfo oNodeInfo = new NodeManage().GetInfoById(oNodeAddionalPubInfo.NodeId);
                    if (oNodeInfo!=null)
                    {
                        // Only when ContentPubTypeId is 1; any other value leaves Url unchanged
                        // from the stored or new record.
                        if (oNodeInfo.ContentPubTypeId == 1)
                        {
                            if (oNodeInfo.HtmlUrl != "")
                            {
                                oNodeAddionalPubInfo.Url = new PSNManage().GetPSNURLByPSNUrl(oNodeInfo.HtmlUrl) + "/" + oNodeAddionalPubInfo.PageName;
                            }
                            else
                            {
                                if (SYSConfig.DefaultContentPSNURL != "")
                                {
                                    oNodeAddionalPubInfo.Url = new PSNManage().GetPSNURLByPSNUrl(SYSConfig.DefaultContentPSNURL) + "/" + oNodeAddionalPubInfo.PageName;
                                }
                                else
                                {
                                    // After this alert the save below still runs, with Url
                                    // unchanged.
                                    this.Alert("系统没有默认的发布URL");
                                }
                            }
                        }
                    }
                }
                // Passes the save result along with the node's list page as the next location.
                this.SubmitAlertAndThisNewLocation(oNodeAddionalPubManage.Save(oNodeAddionalPubInfo), "NodeAddionalPub_list.aspx?nodeid=" + oNodeAddionalPubInfo.NodeId);
            }
        }
        #endregion
        
        #region 公共方法
        public void LoadBase()
        {
        }
        

        public void LoadData()
        {
            if (m_Id>0)
            {
                oNodeAddionalPubInfo = oNodeAddionalPubManage.GetInfoById(m_Id);
                m_IsAdd = false;
                if (oNodeAddionalPubInfo !=null )
                {
                    // Stored so that submit updates this record instead of creating a new one.
                    this.InitPageViewState("model", oNodeAddionalPubInfo);
                    string strTemp = oNodeAddionalPubInfo.Template;
                    if (strTemp != "")
                    {
                        
                        // Reverses the join done on save: the leading segment is the template
                        // root. For example, "/tpl/a.html" gives root "tpl" and leaves "/a.html";
                        // a value starting with "//" was saved with an empty root.
                        string[] arrTemp = strTemp.Split('/');
                        for (int i = 0; i < arrTemp.Length; i++)
                        {
                            if (arrTemp[i] != "")
                            {
                                // Only a first non-empty segment at index 0 or 1 counts as the
                                // root. "tpl/a.html" (index 0) and "/tpl/a.html" (index 1) both
                                // give "tpl"; "//a.html" (index 2) sets no root and is only
                                // collapsed to "/a.html".
                                if (i <= 1)
                                {
                                    txtTemplateRoot.Value = arrTemp[i];
                                    // Cuts off the leading slash, if any, and the root, but keeps
                                    // the slash in front of the remainder.
                                    strTemp = strTemp.Substring(i + arrTemp[i].Length);
                                }

                                 strTemp= strTemp.Replace("//", "/");
                                break;
                            }
                        }
                       
                        
                        
                    }
                    txtTemplate.Text = strTemp;
                    txtPubName.Text = oNodeAddionalPubInfo.PubName;
                    txtPageName.Text = oNodeAddionalPubInfo.PageName;
                    txtSelfPSN.Text = oNodeAddionalPubInfo.SelfPSN;
                    txtSelfUrl.Text = oNodeAddionalPubInfo.SelfPSNURL;
                    txtIntro.Text = oNodeAddionalPubInfo.Intro;
                    // The edit-only section is shown only when an existing record was loaded.
                    span_edit_content.Visible = true;
                    m_intNodeId = oNodeAddionalPubInfo.NodeId;
                }
            }
            else if (m_intNodeId > 0)
            {
                m_IsAdd = true;
                // Suggests the next id as the file name; for example, a maximum id of 41 gives
                // "42.html".
                txtPageName.Text = (oNodeAddionalPubManage.GetMaxId() + 1).ToString() + ".html";
            }
            else
            {
                // Reached when neither a record id nor a node id was supplied.
                this.Alert("请求参数有误");
            }
        }      
        #endregion
    }
}
