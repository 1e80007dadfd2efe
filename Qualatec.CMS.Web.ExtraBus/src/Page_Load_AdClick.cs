/*
 * Handles an advertisement click. When the requested URL contains the configured ad-skip address,
 * it looks up the ad by the id query value and records a hit with the time and client IP. It then
 * raises the ad's hit counter if that record saved, and redirects to the ad's target. Any other
 * URL gets the not-found page.
 */
using System;

using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using M = Qualatec.CMS.Model;
using B = Qualatec.CMS.Business;
using Qualatec.Base.Common;
using Qualatec.Base;

namespace Qualatec.CMS.Web.ExtraBus
{
    /// <summary>
    /// 广告点击指定页面
    /// </summary>
    public class Page_Load_AdClick : BasePage
    {
        protected override void OnInit(EventArgs e)
        {
            string strAdvertisementSkipURL = Qualatec.CMS.Config.SYSConfig.AdvertisementSkipURL;
            // Both sides are lowercased, so the match ignores case; only the configured value is
            // trimmed.
            string pageUrlType = (mCurrentUrl.ToLower().Contains(strAdvertisementSkipURL.ToLower().Trim())) ? "AdvertisementSkipURL" : "";

            switch (pageUrlType)
            {
                case "AdvertisementSkipURL":
                    AD_Skip();
                    break;
                default:
                    Base_Config.NotFound(Page, "CMS后台配置的页面地址和访问的页面不一致(广告)");
                    break;
            }


        }

        public void AD_Skip()
        {

            // Clearing headers and content first leaves the redirect as the whole response.
            Response.Clear();
            Response.ClearHeaders();
            Response.ClearContent();

            int int_ID = RequestHelper.RequestInt("id");
            B.AdvscontentManage bll = new B.AdvscontentManage();
            M.AdvscontentInfo model = bll.GetInfoById(int_ID);
            if (model == null)
            {
                // An unknown id ends the response with an empty body and no redirect.
                Response.End();
                return;
            }

            M.AdvshitInfo m = new M.AdvshitInfo();
            m.AddTime = DateTime.Now;
            m.AddUserId = 0;
            m.AdID = model.AdID;
            m.ip = RequestHelper.GetIP();
            // Hits goes up only after the hit record is stored; the redirect below happens either
            // way.
            if (new B.AdvshitManage().Save(m) is EnumSubmitResult.OK)
            {
                model.Hits += 1;
                bll.Save(model);
                
            }

            Response.Redirect(model.Redirect);
        }
    }
}
