using System;
using System.IO;
using System.Web;

namespace Qualatec.Base.Common
{
    /// <summary>
    /// 当前请求的参数与信息
    /// </summary>
    public static class RequestHelper
    {
        /// <summary>The request value (query string, form, cookies) of name, or "" when absent.</summary>
        public static string RequestString(string name)
        {
            return HttpContext.Current.Request[name] ?? "";
        }

        /// <summary>The request value of name as an int, or 0 when absent or not an integer.</summary>
        public static int RequestInt(string name)
        {
            return RequestInt(name, 0);
        }

        /// <summary>The request value of name as an int, or defaultValue when absent or not an integer.</summary>
        public static int RequestInt(string name, int defaultValue)
        {
            return TypeHelper.ParseInt(HttpContext.Current.Request[name], defaultValue);
        }

        /// <summary>The referring page's address, or "".</summary>
        public static string GetUrlReferrer()
        {
            Uri referrer = HttpContext.Current.Request.UrlReferrer;
            return referrer == null ? "" : referrer.ToString();
        }

        /// <summary>The client's IP address.</summary>
        public static string GetIP()
        {
            return HttpContext.Current.Request.UserHostAddress ?? "";
        }

        /// <summary>The full address of the current request.</summary>
        public static string GetCurrentUrl()
        {
            return HttpContext.Current.Request.Url.ToString();
        }

        /// <summary>The physical path of a site path.</summary>
        public static string GetMapPath(string path)
        {
            return HttpContext.Current.Server.MapPath(path);
        }

        /// <summary>
        /// The MAC address that this machine's ARP table (/proc/net/arp) holds for ip, or "" when
        /// it holds none (a client beyond the local network).
        /// </summary>
        public static string GetMac(string ip)
        {
            foreach (string line in File.ReadAllLines("/proc/net/arp"))
            {
                string[] cols = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                if (cols.Length > 3 && cols[0] == ip)
                    return cols[3];
            }
            return "";
        }
    }
}
