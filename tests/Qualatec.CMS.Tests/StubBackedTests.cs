// Jobs of the program that rest on the stand-ins in stubs/: the cache (CacheManage through ICacheAccess,
// over the Enterprise Library caching stand-in) and the admin cookie of PermissionAdminManage (over VS.Tools DES).
using System;
using System.IO;
using System.Threading;
using System.Web;
using Qualatec.CMS.Plugin;
using Qualatec.CMS.UserManage;
using Xunit;

namespace Qualatec.CMS.Tests
{
    public class StubBackedTests
    {
        [Fact]
        public void CachedItemExpiresAfterItsDuration()
        {
            ICache cache = ICacheAccess.GetInstance();
            string key = "stubtest_" + Guid.NewGuid().ToString("N");

            Assert.True(cache.Save(key, "value", 1));
            Assert.Equal("value", cache.Read(key));

            Thread.Sleep(2000);
            Assert.False(cache.IsExist(key));
            Assert.Null(cache.Read(key));
        }

        [Fact]
        public void AdminCookiePasswordRoundTripsThroughDes()
        {
            string password = "E10ADC3949BA59ABBE56E057F20F883E";
            // Outside a web host Mono's HttpCookie can read its web.config section only once the site root is named.
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
            HttpContext.Current = new HttpContext(new HttpRequest("", "http://localhost/", ""), new HttpResponse(new StringWriter()));
            try
            {
                PermissionAdminManage.CerateCookies(7, password);
                HttpCookie cookie = HttpContext.Current.Response.Cookies["SiteCMS"];

                Assert.DoesNotContain(password, cookie.Value);
                Assert.Equal(password, new PermissionAdminManage().GetAdminCookieUserPwd(cookie));
            }
            finally
            {
                HttpContext.Current = null;
            }
        }
    }
}
