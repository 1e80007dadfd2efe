using System.Net;
using System.Text.RegularExpressions;
using Xunit;
using static Qualatec.CMS.Tests.Site;

namespace Qualatec.CMS.Tests
{
    /// <summary>
    /// The admin login page and its captcha, requested from the running site (./start; base URL
    /// from CMS_SITE_URL, default http://127.0.0.1:8080).
    /// </summary>
    public class SiteTests
    {
        const string LoginPage = "/admin/login.aspx";

        [Fact]
        public void LoginPageShowsTheFormWithTheCaptcha()
        {
            string html = Ok(LoginPage, null, new CookieContainer()).Body;

            Assert.Contains("name=\"txtUserName\"", html);
            Assert.Contains("name=\"txtPassWord\"", html);
            Assert.Contains("name=\"Secode\"", html);
            Assert.Contains("src=\"GetCheckCode.aspx\"", html);
        }

        [Fact]
        public void CaptchaIsAnImageAndAWrongAnswerIsRefused()
        {
            CookieContainer cookies = new CookieContainer();
            string form = Ok(LoginPage, null, cookies).Body;

            Reply image = Ok("/admin/GetCheckCode.aspx", null, cookies);
            Assert.StartsWith("image/", image.ContentType);
            byte[] bytes = image.Bytes;
            Assert.True(IsJpegPngOrGif(bytes), "the captcha is not a JPEG, PNG or GIF image");

            // The session now holds a code, so the page answers with its captcha check rather than
            // with the expired-session message.
            string answer = Ok(LoginPage, PostBack(form, "admin", "wrong"), cookies).Body;
            Assert.Contains("验证码错误", answer);
            Assert.DoesNotContain("请重新输入验证码", answer);
        }

        [Fact]
        public void EmptyUserNameIsRefusedByTheFormCheck()
        {
            CookieContainer cookies = new CookieContainer();
            string form = Ok(LoginPage, null, cookies).Body;

            string answer = Ok(LoginPage, PostBack(form, "", "ABCD"), cookies).Body;

            Assert.Contains("用户名、密码或验证码 不能为空", answer);
        }

        static bool IsJpegPngOrGif(byte[] b)
        {
            return b.Length > 8 && ((b[0] == 0xFF && b[1] == 0xD8) || (b[0] == 0x89 && b[1] == 'P' && b[2] == 'N' && b[3] == 'G')
                || (b[0] == 'G' && b[1] == 'I' && b[2] == 'F'));
        }

        /// <summary>The login form's postback: its hidden fields, the two boxes and the submit button.</summary>
        static string PostBack(string formHtml, string userName, string code)
        {
            return Encode(Fields(formHtml, "txtUserName", userName, "txtPassWord", "", "Secode", code,
                "btnSubmit", WebUtility.HtmlDecode(Regex.Match(formHtml, "name=\"btnSubmit\"[^>]*value=\"([^\"]*)\"|value=\"([^\"]*)\"[^>]*name=\"btnSubmit\"").Groups[1].Value)));
        }
    }
}
