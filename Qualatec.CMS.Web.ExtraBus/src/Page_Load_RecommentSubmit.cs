/*
 * Takes a posted comment. OnInit goes on only when the URL contains the configured submit address.
 * Rec_Submit checks the one-use captcha against the code that Page_Load_RecommentCheckCode put in
 * Session["RecommentCookie"]. It then saves the comment, saves a row linking it to the content
 * item, and redirects to that item's comment list. A wrong code gives a script alert and a return
 * to the referring page.
 */
using System;
using Qualatec.Base.Common;
using Qualatec.CMS.Plugin;
using Qualatec.CMS.Config;
using Qualatec.CMS.Model;
using Qualatec.CMS.Business;

namespace Qualatec.CMS.Web.ExtraBus
{
    public class Page_Load_RecommentSubmit : BasePage
    {

        protected override void OnInit(EventArgs e)
        {
            string strRecommentSubmitUrl = SYSConfig.RecommentSubmitUrl;
            // The match is a case-insensitive substring test, so a URL with an extra query string
            // still matches.
            string strTypeUrl = mCurrentUrl.ToLower().Contains(strRecommentSubmitUrl.ToLower().Trim()) ? "RecommentSubmitUrl" : "";
            if (strTypeUrl == "RecommentSubmitUrl")
                Rec_Submit();
            else
                Base_Config.NotFound(this.Page,"CMS后台配置的页面地址和访问的页面不一致(评论提交)");
        }



        public void Rec_Submit()
        {
            if (!SYSConfig.RecommentEnable)
                Base_Config.NotFound(this.Page, "CMS后台配置的页面地址和访问的页面不一致(评论未启用)");

            string strRecName = RequestHelper.RequestString(SYSConfig.RecommentrecName);
            // Only the detail is HTML-encoded, before ChkSQL runs on it; the name gets ChkSQL
            // only.
            string strRecDetail = System.Web.HttpUtility.HtmlEncode(RequestHelper.RequestString(SYSConfig.RecommentrecDetail));
            int intContentId = RequestHelper.RequestInt(SYSConfig.Recommentindexid);

            // The input is lowered and trimmed, and the stored code is lowered in the compare, so
            // "AbCd " matches a stored "abcd".
            string strCheckInput = RequestHelper.RequestString(SYSConfig.RecommentrecvalidCode).ToLower().Trim();

            if (!CheckDrawImageCookie("RecommentCookie", strCheckInput))
            {
                // The referrer is JavaScript-string-encoded before it goes inside the
                // single-quoted script literal.
                Response.Write(string.Format("<script>alert('{0}');window.location.href='{1}';</script>", "验证码不正确", System.Web.HttpUtility.JavaScriptStringEncode(RequestHelper.GetUrlReferrer())));
            }
            else
            {
                RecomManage bllRecomManage = new RecomManage();
                RecomContentManage bllRecomConentManage = new RecomContentManage();

                //评论表
                RecomInfo modelRecommentInfo = new RecomInfo();

                ContentInfo modelContent = new ContentInfo();

                modelContent = new ContentManage().GetInfoById(intContentId);
                if (modelContent == null)
                    Base_Config.NotFound(this.Page, "内容信息不存在");

                strRecName = Qualatec.Base.Common.Utils.ChkSQL(strRecName);
                strRecDetail = Qualatec.Base.Common.Utils.ChkSQL(strRecDetail);

                modelRecommentInfo.Detail = strRecDetail;
                modelRecommentInfo.Name = strRecName;
                //评论
                if (bllRecomManage.Save(modelRecommentInfo) == Qualatec.Base.EnumSubmitResult.Success)
                {
                    RecomContentInfo modelRecCon = new RecomContentInfo();
                    modelRecCon.AddTime = DateTime.Now;
                    modelRecCon.AddUserId = 0;
                    modelRecCon.ContentId = modelContent.ContentId;
                    modelRecCon.IP = RequestHelper.GetIP();
                    modelRecCon.IsAnonymity = true;
                    //判断是否匿名，审核状态
                    modelRecCon.IsAudit = !SYSConfig.RecommentAudit;
                    modelRecCon.RecomId = modelRecommentInfo.RecommendId;
                    // An empty name is stored as 匿名 (anonymous).
                    modelRecCon.UserName = TypeHelper.IsEmpty(modelRecommentInfo.Name) ? "匿名" : modelRecommentInfo.Name;
                    //评论-内容关联表
                    bllRecomConentManage.Save(modelRecCon);


                    // The template is lowercased before the placeholders are replaced, so
                    // "/Rec/{IndexId}_{page}.aspx" with content id 42 gives "/rec/42_1.aspx".
                    Response.Redirect(SYSConfig.RecommentListUrl.ToLower().Replace("{indexid}", modelContent.ContentId.ToString()).Replace("{page}", "1"));
                }
                else
                    Base_Config.NotFound(this.Page, "评论提交错误");

            }
        }


        public bool CheckDrawImageCookie(string CookieName, string strInput)
        {
            bool blnResult = false;
            // 验证码只能使用一次
            object getCode = Session[CookieName];
            // The key is removed before comparing, so a code works once even when the check fails;
            // a missing session value returns false.
            Session.Remove(CookieName);
            if (getCode != null)
            {
                if (getCode.ToString().ToLower() == strInput.ToLower())
                {
                    blnResult = true;
                }
            }
            return blnResult;
        }
    }
}
