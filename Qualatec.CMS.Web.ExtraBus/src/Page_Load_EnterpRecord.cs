/*
 * Stores a submitted enterprise message as new content. Form values are copied into the fields of
 * model 5 and saved under node 37, and the response body is just OK or Error. Field definitions
 * are cloned before being filled, and request values are matched to fields by field name. OnInit
 * calls SaveUserInfo on every request with no cache or URL check.
 */
using System;
using System.Collections.Generic;
using Qualatec.Base.Common;
using Qualatec.CMS.Plugin;
using Qualatec.CMS.Config;
using Qualatec.CMS.Model;
using Qualatec.CMS.Business;
using System.Data.Common;
using Qualatec.CMS.Template;
using Qualatec.CMS.DALFactory;
using Qualatec.CMS.Common;

namespace Qualatec.CMS.Web.ExtraBus
{
    public class Page_Load_EnterpRecord : BasePage
    {
        protected override void OnInit(EventArgs e)
        {

            SaveUserInfo();
        }

        public void SaveUserInfo()
        {
            Response.Clear();
            Response.ClearHeaders();
            Response.ClearContent();
            string strEnterpriseName = RequestHelper.RequestString("EnterpriseName");
            string strLinkMan = RequestHelper.RequestString("LinkMan");
            string strlinkTel = RequestHelper.RequestString("linkTel");
            string strLinkAddress = RequestHelper.RequestString("LinkAddress");
            string strWebSite = RequestHelper.RequestString("WebSite");
            string strEmail = RequestHelper.RequestString("Email");
            string strQQ = RequestHelper.RequestString("QQ");
            string strMSN = RequestHelper.RequestString("MSN");

            // Enterprise name, contact and phone are required. If any of them is empty, or if
            // model 5 has no fields, the method returns with an empty body.
            if (TypeHelper.IsEmpty(strEnterpriseName) || TypeHelper.IsEmpty(strLinkMan) || TypeHelper.IsEmpty(strlinkTel))
                return;
            List<ModelFieldInfoWithTableName> lListModelInfo = new ModelFieldManage().GetWithTableNameListByModelId(5);
            if (lListModelInfo == null || lListModelInfo.Count <= 0)
                return;

            
            // Values are set on copies, so the field objects returned by
            // GetWithTableNameListByModelId are left unchanged.
            List<ModelFieldInfoWithTableName> lListModelInfoClone = new List<ModelFieldInfoWithTableName>();
            foreach (ModelFieldInfoWithTableName mfinfo in  lListModelInfo)
            {
                lListModelInfoClone.Add( mfinfo.Clone() as ModelFieldInfoWithTableName);
            }

            foreach (ModelFieldInfoWithTableName m in lListModelInfoClone)
            {
                // Field names are compared lower-cased and trimmed, so "LinkTel" or " linktel"
                // both take the linkTel value. Fields with no matching case keep their
                // DefaultValue.
                switch (m.FieldName.ToLower().Trim())
                {
                    case "enterprisename": m.DefaultValue = strEnterpriseName; break;
                    case "linkman": m.DefaultValue = strLinkMan; break;
                    case "linktel": m.DefaultValue = strlinkTel; break;
                    case "linkaddress": m.DefaultValue = strLinkAddress; break;
                    case "website": m.DefaultValue = strWebSite; break;
                    case "email": m.DefaultValue = strEmail; break;
                    case "qq": m.DefaultValue = strQQ; break;
                    case "msn": m.DefaultValue = strMSN; break;
                    case "ipadress": m.DefaultValue = RequestHelper.GetIP(); break;
                    // A failed MAC lookup is ignored and leaves the field's DefaultValue as it
                    // was.
                    case "macadress": 
                        try
                        {
                            m.DefaultValue = RequestHelper.GetMac(RequestHelper.GetIP());
                        }
                        catch { }
                        break;
                    case "urlreferrer": m.DefaultValue = RequestHelper.GetUrlReferrer(); break;

                }
            }

            ContentInfo modelContent = new ContentInfo();
            modelContent.Name = strEnterpriseName;
            modelContent.NodeId = 37;//37为指定的内容管理中的企业留言节点
            // The extension table name is taken from the first field, and the count check above
            // guarantees that one exists.
            modelContent.ExtendTableName = lListModelInfo[0].TableName;
            modelContent.AddTime = DateTime.Now;
            modelContent.UpdateTime = DateTime.Now;
            modelContent.PubTime = DateTime.Now;
            // Only EnumSubmitResult.Success counts as saved; any other result writes Error.
            if (new ContentManage().SaveNewDoc(modelContent, lListModelInfoClone) == Qualatec.Base.EnumSubmitResult.Success)
                Response.Write("OK");
            else
                Response.Write("Error");
        }
    }
}
