/*
 * Each GetInstance call loads the cache assembly by name and creates a new CacheManage object by
 * reflection; no instance is kept between calls.
 */
using System.Reflection;

namespace Qualatec.CMS.Plugin
{
    /// <summary>
    /// 缓存访问层
    /// </summary>
    public class ICacheAccess
    {
        private const string mstrpath = "Qualatec.CMS.Cache";
        private const string mstrclassName = "Qualatec.CMS.Cache.CacheManage";
        /// <summary>
        /// 当前实例
        /// </summary>
        public static ICache GetInstance()
        {
            return (ICache)Assembly.Load( mstrpath).CreateInstance(mstrclassName);
        }
    }
}
