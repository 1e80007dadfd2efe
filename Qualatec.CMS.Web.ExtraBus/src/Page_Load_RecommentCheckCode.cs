/*
 * Serves the captcha image for comments. OnInit checks the requested URL against the configured
 * captcha address. On a match, DrawImageCookie puts a 4-character random code in
 * Session["RecommentCookie"] and writes it out as a JPEG. Page_Load_RecommentSubmit reads and
 * removes that same session key, so the image must be loaded before each submit.
 */
using System;
using Qualatec.Base.Common;
using Qualatec.CMS.Plugin;
using Qualatec.CMS.Config;
using Qualatec.CMS.Model;
using Qualatec.CMS.Business;
using System.IO;

namespace Qualatec.CMS.Web.ExtraBus
{
    public class Page_Load_RecommentCheckCode : BasePage
    {

        protected override void OnInit(EventArgs e)
        {
            string strRecommentSubmitUrl = Qualatec.CMS.Config.SYSConfig.RecommentCheckCodeUrl;
            string strTypeUrl = mCurrentUrl.ToLower().Contains(strRecommentSubmitUrl.ToLower().Trim()) ? "RecommentCheckCodeUrl" : "";
            if (strTypeUrl == "RecommentCheckCodeUrl")
                DrawImageCookie("RecommentCookie", 4);
            else
                Base_Config.NotFound(this.Page, "CMS后台配置的页面地址和访问的页面不一致(验证码)");
        }


        public void DrawImageCookie(string CookieName, int length)
        {
            // An expiry in the past plus no-cache make each load fetch a new image and a new code.
            Response.Expires = -1;
            Response.ExpiresAbsolute = DateTime.Now.AddSeconds(-1);
            Response.CacheControl = "no-cache";
            string validateCode = Utils.GetRandomCode(length);

            // 验证码保存在服务器端的Session中，不发给客户端
            Session[CookieName] = validateCode;

            // 创建MemoryStream实例
            MemoryStream ms = new MemoryStream();
            ms = Utils.IdentifyImg(validateCode, length, 20);
            Response.Clear();
            Response.ContentType = "image/jpeg";
            Response.BinaryWrite(ms.ToArray());
            Response.End();

        }
    }
}
