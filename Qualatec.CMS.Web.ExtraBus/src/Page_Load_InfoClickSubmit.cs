/*
 * Counts a view of one content item and answers with a document.writeln script showing the new
 * click total. It first checks that the request URL contains the configured InfoClickSubmit
 * address.
 */
using System;
using Qualatec.Base.Common;
using Qualatec.CMS.Plugin;
using Qualatec.CMS.Config;
using Qualatec.CMS.Model;
using Qualatec.CMS.Business;

namespace Qualatec.CMS.Web.ExtraBus
{
    public class Page_Load_InfoClickSubmit : BasePage
    {

        protected override void OnInit(EventArgs e)
        {
            string strInfoClickSubmitUrl = Qualatec.CMS.Config.SYSConfig.InfoClickSubmit.ToLower();
            string strTypeUrl = mCurrentUrl.ToLower().Contains(strInfoClickSubmitUrl.ToLower().Trim()) ? "InfoClickSubmit" : "";
            if (strTypeUrl == "InfoClickSubmit")
                SaveInfoClickCount();
            else
                Base_Config.NotFound(this.Page,"CMS后台配置的页面地址和访问的页面不一致(信息点击量统计)");
        }

        /// <summary>
        /// 提交数据
        /// </summary>
        public void SaveInfoClickCount()
        {
            Response.Clear();
            Response.ClearHeaders();
            Response.ClearContent();


            ContentManage bllContentManage = new ContentManage();
            ContentInfo modelContent = new ContentInfo();

            string reStr = "document.writeln(\"{0}\");";
            int intId = RequestHelper.RequestInt("id");
            // Only show=false, in any case and trimmed, hides the number; a missing value still
            // shows it.
            bool blnNotShow = RequestHelper.RequestString("show").Trim().ToLower() == "false";
            if (intId > 0)
            {
                modelContent = bllContentManage.GetInfoById(intId);
                if (modelContent != null)
                {
                   // Each counted view is logged through the content click log and also added to
                   // the item's Click field.
                   ILogAccess.GetContentClickInstance().Save(modelContent.ContentId,false);
                    modelContent.Click += 1;
                    bllContentManage.Save(modelContent, false);
                    // Example: a Click value of 41 becomes 42, and the script is
                    // document.writeln("42");.
                    if (blnNotShow)
                        reStr = string.Format(reStr, "");
                    else
                        reStr = string.Format(reStr, modelContent.Click);
                }
            }
            // Once reStr has been formatted it has no placeholder left, so this call leaves it as
            // it is. With no valid id or no item found, this call fills in 0.
            Response.Write(string.Format(reStr, 0));
        }

    }
}
