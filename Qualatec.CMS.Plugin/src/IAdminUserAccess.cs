/*
 * Returns the admin-user permission object by handing CacheHelper.GetByICache the Sys_IAdminUser
 * key, SYSConfig.CahceSeconds, a cache from ICacheAccess and a lambda that creates the object by
 * reflection.
 */
using Qualatec.CMS.Config;
using System.Reflection;
using Qualatec.CMS.Model;
namespace Qualatec.CMS.Plugin
{
    public class IAdminUserAccess
    {
        private const string mstrpath = "Qualatec.CMS.UserManage";
        private const string mstrclassName = "Qualatec.CMS.UserManage.PermissionAdminManage";
        public static IAdminUser GetInstance()
        {
            return CacheHelper.GetByICache<IAdminUser>(CacheKeys.Sys_IAdminUser, SYSConfig.CahceSeconds, ICacheAccess.GetInstance(), () =>
            {
                // CreateInstance returns null if the class is not found, and the cast passes that
                // null through; a class that does not implement IAdminUser makes the cast throw.
                return (IAdminUser)Assembly.Load(mstrpath).CreateInstance(mstrclassName);
            });       
        }
    }
}
