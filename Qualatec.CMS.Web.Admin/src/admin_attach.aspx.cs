/*
 * Receives a file upload and stores it in a node's resource folder. Page_Load reads nodeid, type
 * and ac on every request. On a first (non-postback) request, LoadBase calls Upload only when ac
 * is "upload" and the request carries files. Upload works out the target folder from the node's
 * own publish point or the system default, hands storage to CMSUploadHelper.CMSFieldUpLoad and
 * records the file with ContentUpFileManage. It answers with script that calls functions on the
 * parent window.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace Qualatec.CMS.Web.Admin
{
    public partial class admin_attach : UI.BaseAdmin
    {
        protected int m_intNodeId = 0;
        protected string m_strType = "";
        protected string m_strAction = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            m_intNodeId = Qualatec.Base.Common.RequestHelper.RequestInt("nodeid");
            m_strType = Qualatec.Base.Common.RequestHelper.RequestString("type");
            // Lower-cased here so that "Upload" or "UPLOAD" also match the check in LoadBase.
            m_strAction = Qualatec.Base.Common.RequestHelper.RequestString("ac").ToLower();
            if (!IsPostBack)
            {
                LoadBase();
                BindData();
            }
        }
        public void LoadBase()
        {
            if (m_strAction == "upload")
            {
                System.Web.HttpFileCollection hfc = System.Web.HttpContext.Current.Request.Files;
                // Count only reports that file parts are present; size and type checks happen
                // later in CMSFieldUpLoad.
                if (hfc.Count > 0)
                {
                    Upload();
                }
                else
                {
                    ExecuteJs(@"alert(""请选择要上传的文件"");");
                }
            }
        }
        public void BindData()
        {

        }
        private void AjaxMethod()
        {

        }
        private void Upload()
        {
            string strPostFilePath = "";
            string strWaterPic = "";
            CMS.Business.ContentUpFileManage m_ContentUpFileManage = new CMS.Business.ContentUpFileManage();
            CMS.Model.ContentUpFileInfo m_ContentUpFileInfo = new CMS.Model.ContentUpFileInfo();
            
            m_ContentUpFileInfo.AddTime = DateTime.Now;
            m_ContentUpFileInfo.AddUserId = mUserBaseInfo.UserBaseId;
            // Every upload is recorded with the Image attribute, whatever kind of file it is.
            m_ContentUpFileInfo.AttributeID = (int)CMS.Common.AttributeType.EnumContentUpFileAttribute.Image;
            // With nodeid missing or 0, the path stays empty and the upload helper receives an
            // empty folder.
            if (m_intNodeId > 0)
            {
                CMS.Model.NodeInfo NodeInfo = new CMS.Business.NodeManage().GetInfoById(m_intNodeId);
                if (NodeInfo != null)
                {
                    strWaterPic = NodeInfo.WaterPic;
                    m_ContentUpFileInfo.NodeID = m_intNodeId;
                    // A node-level publish point needs both SourcePSN and SourceUrl set; otherwise
                    // the system DefaultResourcePSN is tried.
                    if((NodeInfo.SourcePSN!="")&&(NodeInfo.SourceUrl!=""))
                    {
                        strPostFilePath = new CMS.Business.PSNManage().GetPSNPathByPSN(NodeInfo.SourcePSN) + "/" + new CMS.Business.NodeManage().RootReg(NodeInfo.SourceRootReg, DateTime.Now);
                        // Joining can double a slash, e.g. "/res" + "/" + "/img" gives
                        // "/res//img", and this turns it into "/res/img".
                        strPostFilePath = strPostFilePath.Replace("//", "/");
                    }
                    else if (CMS.Config.SYSConfig.DefaultResourcePSN != "")
                    {
                        // The default PSN is still combined with the node's own SourceRootReg
                        // pattern, expanded for the record's AddTime.
                        strPostFilePath = new CMS.Business.PSNManage().GetPSNPathByPSN(CMS.Config.SYSConfig.DefaultResourcePSN) + "/" + new CMS.Business.NodeManage().RootReg(NodeInfo.SourceRootReg, m_ContentUpFileInfo.AddTime);
                        strPostFilePath = strPostFilePath.Replace("//", "/");
                    }
                    else
                    {
                        ExecuteJsWidthEnd(@"parent.alert('结点没有设置资源发布点');");
                    }
                }
                else
                {
                    ExecuteJsWidthEnd(@"parent.alert('结点信息不存在');");
                }
            }
            Qualatec.Base.Common.AttachmentInfo attachinfo = Qualatec.CMS.Common.CMSUploadHelper.CMSFieldUpLoad(CMS.Config.SYSConfig.UpAttachSize, strPostFilePath, CMS.Config.SYSConfig.UpAttachType);
            // An empty ErrorDescription is the only sign of success the helper gives.
            if (attachinfo.ErrorDescription == "")
            {
                m_ContentUpFileInfo.FileRoot = attachinfo.FileName;
                // Divided by 1024, so 2048 becomes 2.
                m_ContentUpFileInfo.FileSize = attachinfo.FileSize / 1024;
                m_ContentUpFileInfo.Category = attachinfo.FileType;
                // The record is saved before the reply, so it exists by the time parent.returnInfo
                // receives the file name.
                m_ContentUpFileManage.Save(m_ContentUpFileInfo);
                ExecuteJsWidthEnd(@"parent.returnInfo('" + attachinfo.FileName + @"','' ,'', '' );");
            }
            else
            {
                // The error text is placed inside a single-quoted script string, and the parent's
                // loading bar is hidden after the alert.
                ExecuteJsWidthEnd(@"parent.alert('" + attachinfo.ErrorDescription + @"');parent.loadBarUnDisplay();");
            }
        }
    }
}
