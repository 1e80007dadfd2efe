/*
 * Handles image uploads for an image picker that runs inside a frame. When "ac" is "upload" on the
 * first request, LoadBase calls Upload if the request contains files, and otherwise shows an alert
 * in the parent window. Upload finds the storage path and watermark from the node given by
 * "nodeid" and calls CMSImageHelper.CMSImageUpLoad with the configured size and type limits. On
 * success it records the file in ContentUpFileManage and calls the parent page's returnImg with
 * the file name. On failure it shows the upload error in the parent window.
 */
using Qualatec.Base.Common;
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Qualatec.CMS.Config;
using Qualatec.CMS.Common;
using Qualatec.CMS.Model;
using Qualatec.CMS.Business;
using Qualatec.CMS.UserManage;
using Qualatec.CMS.Web.UI;
using Qualatec.Base;
using Newtonsoft.Json.Linq;
using Qualatec.CMS.Controls;
using Qualatec.Base.Control;

namespace Qualatec.CMS.Web.Admin
{
    public class admin_img_picker : BaseAdmin
    {
        protected int m_intNodeId = 0;//节点ID[与栏目、内容、区域相关联的] (关联水印图片 和存储位置)
        protected string m_strType = ""; //要上传的图片类型
        protected string m_strAction = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            m_intNodeId = RequestHelper.RequestInt("nodeid");
            m_strType = RequestHelper.RequestString("type");
            // The action is lower-cased, so "Upload" and "UPLOAD" also trigger an upload.
            m_strAction = RequestHelper.RequestString("ac").ToLower();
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
                HttpFileCollection upFile = HttpContext.Current.Request.Files;
                // Any file in the request counts. The image size and type checks are left to
                // CMSImageUpLoad.
                if (upFile.Count > 0)
                {
                    Upload();
                }
                else
                {
                    ExecuteJs("parent.alert(\"请选择要上传的图片\");");
                }
            }
        }

        public void BindData()
        {
            
        }
        
        void AjaxMethod()
        {
            
        }

        private void Upload()
        {
            string path = "";
            string waterImg = "";
            ContentUpFileManage cfm = new ContentUpFileManage();
            ContentUpFileInfo info = new ContentUpFileInfo();
            info.AddTime = DateTime.Now;
            info.AddUserId = mUserBaseInfo.UserBaseId;
            // Every record made here is saved with AttributeID 1.
            info.AttributeID = 1;
            // Without a positive node id, path and waterImg stay empty and the upload runs with
            // those empty values.
            if (m_intNodeId > 0)
            {
                NodeInfo node = new NodeManage().GetInfoById(m_intNodeId);
                if (node != null)
                {
                    waterImg = node.WaterPic;
                    info.NodeID = m_intNodeId;  //关联节点ID
                    // The node's own publish point is used only when both its SourcePSN and
                    // SourceUrl are set. Otherwise the system default publish point is tried.
                    // Either way, the sub-path comes from RootReg applied to the node's
                    // SourceRootReg and the upload time.
                    if (node.SourcePSN != "" && node.SourceUrl != "")
                    {
                        path = new PSNManage().GetPSNPathByPSN(node.SourcePSN) + "/" + new NodeManage().RootReg(node.SourceRootReg, info.AddTime);
                        path = path.Replace("//", "/");
                    }
                    else if (SYSConfig.DefaultResourcePSN != "")//默认发布资源存放点
                    {
                        path = new PSNManage().GetPSNPathByPSN(SYSConfig.DefaultResourcePSN) + "/" + new NodeManage().RootReg(node.SourceRootReg, info.AddTime);
                        path = path.Replace("//", "/");
                    }
                    else
                    {
                        ExecuteJsWidthEnd("parent.alert('结点没有设置资源发布点')");
                    }
                }
                else
                {
                    ExecuteJsWidthEnd("parent.alert('结点信息不存在')");
                }
            }
            
            // The watermark, if any, is placed at the center of the image.
            AttachmentInfo attInfo = CMSImageHelper.CMSImageUpLoad(SYSConfig.UpImageSize, path, waterImg, 
                SYSConfig.UpImageType, CMSImageHelper.WaterPicLocation.center);
            // An empty ErrorDescription is the success signal. Only then is the upload record
            // saved.
            if (attInfo.ErrorDescription == "")
            {
                info.FileRoot = attInfo.FileName;
                // The size is divided by 1024 before storing, so the record holds kilobytes rather
                // than the raw size.
                info.FileSize = attInfo.FileSize / 1024;
                info.Category = attInfo.FileType;
                cfm.Save(info);

                // The uploaded file name is passed back to the parent page's returnImg function.
                ExecuteJsWidthEnd("parent.returnImg('" + attInfo.FileName + "')");
            }
            else
            {
                // On failure, the parent shows the error and runs loadBarUnDisplay.
                ExecuteJsWidthEnd("parent.alert('" + attInfo.ErrorDescription + "');parent.loadBarUnDisplay();");
            }
        }
    }
}
