using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace Qualatec.CMS.Tests
{
    /// <summary>
    /// The admin login page and its captcha, requested from the running site (./start; base URL
    /// from CMS_SITE_URL, default http://127.0.0.1:8080).
    /// </summary>
    public class SiteTests
    {
        static readonly string BaseUrl = (Environment.GetEnvironmentVariable("CMS_SITE_URL") ?? "http://127.0.0.1:8080").TrimEnd('/');
        const string LoginPage = "/admin/login.aspx";

        [Fact]
        public void LoginPageShowsTheFormWithTheCaptcha()
        {
            string html = Text(Send(LoginPage, new CookieContainer(), null));

            Assert.Contains("name=\"txtUserName\"", html);
            Assert.Contains("name=\"txtPassWord\"", html);
            Assert.Contains("name=\"Secode\"", html);
            Assert.Contains("src=\"GetCheckCode.aspx\"", html);
        }

        [Fact]
        public void CaptchaIsAnImageAndAWrongAnswerIsRefused()
        {
            CookieContainer cookies = new CookieContainer();
            string form = Text(Send(LoginPage, cookies, null));

            HttpWebResponse image = Send("/admin/GetCheckCode.aspx", cookies, null);
            Assert.StartsWith("image/", image.ContentType);
            byte[] bytes = Bytes(image);
            Assert.True(IsJpegPngOrGif(bytes), "the captcha is not a JPEG, PNG or GIF image");

            // The session now holds a code, so the page answers with its captcha check rather than
            // with the expired-session message.
            string answer = Text(Send(LoginPage, cookies, PostBack(form, "admin", "wrong")));
            Assert.Contains("验证码错误", answer);
            Assert.DoesNotContain("请重新输入验证码", answer);
        }

        [Fact]
        public void EmptyUserNameIsRefusedByTheFormCheck()
        {
            CookieContainer cookies = new CookieContainer();
            string form = Text(Send(LoginPage, cookies, null));

            string answer = Text(Send(LoginPage, cookies, PostBack(form, "", "ABCD")));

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
            Dictionary<string, string> fields = new Dictionary<string, string>();
            foreach (Match m in Regex.Matches(formHtml, "<input[^>]*type=\"hidden\"[^>]*>"))
            {
                Match name = Regex.Match(m.Value, "name=\"([^\"]*)\"");
                Match value = Regex.Match(m.Value, "value=\"([^\"]*)\"");
                fields[name.Groups[1].Value] = WebUtility.HtmlDecode(value.Groups[1].Value);
            }
            fields["txtUserName"] = userName;
            fields["txtPassWord"] = "";
            fields["Secode"] = code;
            fields["btnSubmit"] = WebUtility.HtmlDecode(Regex.Match(formHtml, "name=\"btnSubmit\"[^>]*value=\"([^\"]*)\"|value=\"([^\"]*)\"[^>]*name=\"btnSubmit\"").Groups[1].Value);
            List<string> pairs = new List<string>();
            foreach (KeyValuePair<string, string> f in fields)
                pairs.Add(Uri.EscapeDataString(f.Key) + "=" + Uri.EscapeDataString(f.Value));
            return string.Join("&", pairs);
        }

        static HttpWebResponse Send(string path, CookieContainer cookies, string postBody)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(BaseUrl + path);
            request.CookieContainer = cookies;
            request.AllowAutoRedirect = false;
            request.Timeout = 120000;
            if (postBody != null)
            {
                request.Method = "POST";
                request.ContentType = "application/x-www-form-urlencoded";
                byte[] body = Encoding.UTF8.GetBytes(postBody);
                using (Stream s = request.GetRequestStream())
                    s.Write(body, 0, body.Length);
            }
            HttpWebResponse response = (HttpWebResponse)request.GetResponse();
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            return response;
        }

        static byte[] Bytes(HttpWebResponse response)
        {
            using (response)
            using (MemoryStream ms = new MemoryStream())
            {
                response.GetResponseStream().CopyTo(ms);
                return ms.ToArray();
            }
        }

        static string Text(HttpWebResponse response)
        {
            return Encoding.UTF8.GetString(Bytes(response));
        }
    }
}
