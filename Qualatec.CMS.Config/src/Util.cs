using System;
using System.Security.Cryptography;
using System.IO;
using System.Web;


namespace Qualatec.CMS.Config
{
    /// <summary>
    /// 工具类
    /// </summary>
    public class Util
    {
        /// <summary>
        /// 获取物理路径
        /// </summary>
        /// <param name="strPath">服务虚拟路径</param>
        /// <returns></returns>
        public static string GetMapPath(string strPath)
        {
            if (HttpContext.Current != null)
            {
                return HttpContext.Current.Server.MapPath(strPath);
            }
            else
            {
                // Outside a request, e.g. in background threads, the virtual path becomes relative
                // to the app base folder: "~/admin/config/DB.config" gives
                // BaseDirectory/admin/config/DB.config, with the system's separator.
                strPath = strPath.Replace("~", "");
                strPath = strPath.Replace("//", "/");
                if (strPath.StartsWith(@"/"))
                {
                    strPath = strPath.TrimStart('/');
                }
                strPath = strPath.Replace('/', Path.DirectorySeparatorChar);
                return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, strPath);
            }
        }
    }
}
