// What the site-driven test classes share: the running site (./start; base URL from CMS_SITE_URL, default
// http://127.0.0.1:8080), requests of it, the seeded admin's cookie, list pages, and this checkout's web/.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using Qualatec.Base.Common;
using Xunit;

namespace Qualatec.CMS.Tests
{
    public static class Site
    {
        public static readonly string BaseUrl = (Environment.GetEnvironmentVariable("CMS_SITE_URL") ?? "http://127.0.0.1:8080").TrimEnd('/');

        /// <summary>A browser's cookies, signed in for the pages under /admin/ by the SiteCMS cookie that
        /// PermissionAdminManage writes: the seeded admin (id 1) unless another user is given.</summary>
        public static CookieContainer AdminSession(string id = "1", string password = "admin123")
        {
            CookieContainer cookies = new CookieContainer();
            cookies.Add(new Uri(BaseUrl + "/admin/"), new Cookie("SiteCMS", MD5.MD5Normal("SiteCMSUserID") + "=" + id + "&" + MD5.MD5Normal("SiteCMSUserPassword") + "="
                + Utils.UrlEncode(VS.Tools.Encryption.DES.Encode(MD5.MD5Normal(password), "YOUR_DES_KEY"))));
            return cookies;
        }

        public class Reply
        {
            public int Status;
            public byte[] Bytes;
            public string Body = "", Location = "", ContentType = "";
        }

        /// <summary>One request, redirects not followed; a form body makes it a POST.</summary>
        public static Reply Http(string path, string form = null, CookieContainer cookies = null, int timeout = 300000)
        {
            return Http(path, form == null ? null : Encoding.UTF8.GetBytes(form), null, cookies, timeout);
        }

        /// <summary>One request, redirects not followed; a body makes it a POST (form-encoded unless another type is given).</summary>
        public static Reply Http(string path, byte[] body, string contentType, CookieContainer cookies, int timeout = 300000)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(BaseUrl + path);
            request.AllowAutoRedirect = false;
            request.Timeout = timeout;
            request.CookieContainer = cookies ?? new CookieContainer();
            if (body != null)
            {
                request.Method = "POST";
                request.ContentType = contentType ?? "application/x-www-form-urlencoded";
                using (Stream s = request.GetRequestStream()) s.Write(body, 0, body.Length);
            }
            HttpWebResponse response;
            try { response = (HttpWebResponse)request.GetResponse(); }
            catch (WebException e) when (e.Response != null) { response = (HttpWebResponse)e.Response; }
            using (response)
            using (MemoryStream ms = new MemoryStream())
            {
                response.GetResponseStream().CopyTo(ms);
                ms.Position = 0;
                return new Reply
                {
                    Status = (int)response.StatusCode,
                    Bytes = ms.ToArray(),
                    Body = new StreamReader(ms, Encoding.UTF8).ReadToEnd(),
                    Location = WebUtility.UrlDecode(response.Headers["Location"] ?? ""),
                    ContentType = response.ContentType ?? ""
                };
            }
        }

        /// <summary>A request that must be answered with 200 OK within two minutes.</summary>
        public static Reply Ok(string path, string form, CookieContainer cookies)
        {
            Reply reply = Http(path, form, cookies, 120000);
            Assert.Equal(200, reply.Status);
            return reply;
        }

        /// <summary>The hidden fields of a form, with overrides.</summary>
        public static Dictionary<string, string> Fields(string html, params string[] overrides)
        {
            var f = new Dictionary<string, string>();
            foreach (Match m in Regex.Matches(html, "<input[^>]*type=\"hidden\"[^>]*>"))
            {
                string name = Regex.Match(m.Value, "name=\"([^\"]*)\"").Groups[1].Value;
                if (name != "") f[name] = WebUtility.HtmlDecode(Regex.Match(m.Value, "value=\"([^\"]*)\"").Groups[1].Value);
            }
            for (int i = 0; i < overrides.Length; i += 2) f[overrides[i]] = overrides[i + 1];
            return f;
        }

        /// <summary>Form fields as a form-encoded body.</summary>
        public static string Encode(Dictionary<string, string> fields)
        {
            return string.Join("&", fields.Select(kv => Uri.EscapeDataString(kv.Key) + "=" + Uri.EscapeDataString(kv.Value)));
        }

        /// <summary>The form's fields as a browser sends them (hidden, text, checked boxes, selected options), with overrides.</summary>
        public static string Form(string html, params string[] overrides)
        {
            var f = new Dictionary<string, string>();
            foreach (Match m in Regex.Matches(html, "<input([^>]*)>"))
            {
                string a = m.Groups[1].Value, name = Attr(a, "name"), type = Attr(a, "type") ?? "text";
                if (name == null || a.Contains("disabled") || type == "submit" || type == "button") continue;
                if ((type == "checkbox" || type == "radio") && !a.Contains("checked")) continue;
                f[name] = Attr(a, "value") ?? "";
            }
            foreach (Match m in Regex.Matches(html, "<textarea[^>]*name=\"([^\"]*)\"[^>]*>(.*?)</textarea>", RegexOptions.Singleline))
                f[m.Groups[1].Value] = WebUtility.HtmlDecode(m.Groups[2].Value).TrimStart('\r', '\n');
            foreach (Match m in Regex.Matches(html, "<select([^>]*)>(.*?)</select>", RegexOptions.Singleline))
            {
                Match sel = Regex.Match(m.Groups[2].Value, "<option selected=\"selected\" value=\"([^\"]*)\"");
                if (!sel.Success) sel = Regex.Match(m.Groups[2].Value, "<option[^>]*value=\"([^\"]*)\"");
                if (Attr(m.Groups[1].Value, "name") != null && sel.Success) f[Attr(m.Groups[1].Value, "name")] = WebUtility.HtmlDecode(sel.Groups[1].Value);
            }
            for (int i = 0; i < overrides.Length; i += 2) f[overrides[i]] = overrides[i + 1];
            return Encode(f);
        }

        static string Attr(string attrs, string name)
        {
            Match m = Regex.Match(attrs, "\\b" + name + "=\"([^\"]*)\"");
            return m.Success ? WebUtility.HtmlDecode(m.Groups[1].Value) : null;
        }

        public static string Unique(string prefix) { return prefix + Guid.NewGuid().ToString("N").Substring(0, 6); }

        /// <summary>The table row of a list page that holds the given text.</summary>
        public static string Row(string html, string text)
        {
            Match m = Regex.Match(html, "<tr>((?:(?!</tr>).)*" + Regex.Escape(text) + "(?:(?!</tr>).)*)</tr>", RegexOptions.Singleline);
            Assert.True(m.Success, "no row with " + text);
            return m.Groups[1].Value;
        }

        /// <summary>The postback target of the row's delete LinkButton (a __doPostBack of rptList$ctlNN$lbtnDelete).</summary>
        public static string DeleteTarget(string listHtml, string text)
        {
            return Regex.Match(WebUtility.HtmlDecode(Row(listHtml, text)), @"__doPostBack\('([^']*lbtnDelete)'").Groups[1].Value;
        }

        /// <summary>A file under this checkout's web/ (looked for upwards from the tests' folder), or null.</summary>
        static string InWeb(params string[] path)
        {
            for (DirectoryInfo d = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); d != null; d = d.Parent)
                if (File.Exists(Path.Combine(d.FullName, "web", Path.Combine(path))))
                    return Path.Combine(d.FullName, "web", Path.Combine(path));
            return null;
        }

        /// <summary>The site of this checkout: web/.</summary>
        public static string WebRoot
        {
            get { return Path.GetDirectoryName(InWeb("CMSConfig.config") ?? throw new FileNotFoundException("no web/CMSConfig.config above the tests")); }
        }

        /// <summary>Runs code of the program as inside the site: paths map into web/.</summary>
        public static void InProgram(Action action)
        {
            AppDomain.CurrentDomain.SetData(".appPath", WebRoot + "/");
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
            HttpContext.Current = new HttpContext(new SiteRequest(WebRoot + "/"));
            try { action(); }
            finally { HttpContext.Current = null; }
        }

        /// <summary>A request of the site, outside it: site paths map under web/.</summary>
        class SiteRequest : System.Web.Hosting.SimpleWorkerRequest
        {
            readonly string root;
            public SiteRequest(string root) : base("/", root, "", "", new StringWriter()) { this.root = root; }
            public override string MapPath(string path) { return Path.Combine(root, path.TrimStart('/')); }
        }

        /// <summary>Puts a settings file of the site back byte for byte (saving rewrites it), when the site is this checkout.</summary>
        public sealed class ConfigRestore : IDisposable
        {
            readonly string path;
            readonly byte[] bytes;

            public ConfigRestore(string file)
            {
                path = InWeb("admin", "config", file);
                if (path != null) bytes = File.ReadAllBytes(path);
            }

            public void Dispose() { if (path != null) File.WriteAllBytes(path, bytes); }
        }
    }
}
