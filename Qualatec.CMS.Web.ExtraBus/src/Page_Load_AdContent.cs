/*
 * Serves one advertisement's HTML by id, after checking that the request URL contains the
 * advertisement address configured in SYSConfig. A cached copy under the URL key is replayed in
 * OnPreInit, before that check runs. Otherwise the ad is loaded, updated, passed through
 * JsUtil.JSDocWriteHTML and cached for 180 seconds.
 */
using System;
using Qualatec.Base.Common;
using Qualatec.CMS.Plugin;
using Qualatec.CMS.Config;
using Qualatec.CMS.Model;
using Qualatec.CMS.Business;
using Qualatec.CMS.Common;

namespace Qualatec.CMS.Web.ExtraBus
{
    public class Page_Load_AdContent : BasePage
    {
        protected override void OnPreInit(EventArgs e)
        {
            if(!IsPostBack)
                if(ExecutePageURLCahche())
                    return ;

            base.OnPreInit(e);
        }
        protected override void OnInit(EventArgs e)
        {
            string strAdvertisementDynamicAccessUrl = Qualatec.CMS.Config.SYSConfig.AdvertisementDynamicAccessUrl;
            // The match is a case-insensitive substring test against the trimmed configured
            // address.
            string strTypeUrl = mCurrentUrl.ToLower().Contains(strAdvertisementDynamicAccessUrl.ToLower().Trim()) ? "AdvertisementDynamicAccessUrl" : "";
            if (strTypeUrl == "AdvertisementDynamicAccessUrl")
                AD_Content();
            else
                Base_Config.NotFound(this.Page,"CMS后台配置的页面地址和访问的页面不一致(广告)");
        }

        /// <summary>
        /// 输出广告内容
        /// </summary>
        public void AD_Content()
        {
            Response.Clear();
            Response.ClearHeaders();
            Response.ClearContent();

            int intADId = RequestHelper.RequestInt("id");
            Qualatec.CMS.Business.AdvscontentManage bllAdvscontentManage = new AdvscontentManage();

            AdvscontentInfo modelAdvscontentInfo=bllAdvscontentManage.GetInfoById(intADId);

            if (modelAdvscontentInfo == null)
            {
                // An unknown id ends the response with an empty body.
                Response.End();
                return;
            }
            // These updates run only when the page is built fresh, because a cache hit ends the
            // response in OnPreInit first.
            bllAdvscontentManage.UpdateAfterSave(modelAdvscontentInfo, false);
             bllAdvscontentManage.UpdateIMGUrl(modelAdvscontentInfo);
             string strDetail=modelAdvscontentInfo.Detial;


             // The text is passed by reference, so the call's output replaces strDetail. Both the
             // cached copy and the written copy are that output.
             JsUtil.JSDocWriteHTML(ref strDetail);
             if (mBlnEnableCache)
                 mICache.Save(mCacheKey, strDetail , mCacheSeconds);

             Response.Write(strDetail);

            
        }
    }
}
