using Qualatec.CMS.Config;
using System.Reflection;

namespace Qualatec.CMS.Plugin
{
    public class ITemplateAccess
    {
        public static IDAL GetIDalInstance()
        {
            return CacheHelper.GetByICache<IDAL>(CacheKeys.Sys_ITemplateDal, CacheKeys.SysAssemblyTimeSecond, ICacheAccess.GetInstance(), () =>
            {
                return (IDAL)Assembly.Load(CMSConfig.DALSQLInstanceForTemplate).CreateInstance(CMSConfig.DALClassNameForTemplate);
            });       
        }

        public static IFunc GetIFuncInstance()
        {
            return CacheHelper.GetByICache<IFunc>(CacheKeys.Sys_ITemplateFunc, CacheKeys.SysAssemblyTimeSecond, ICacheAccess.GetInstance(), () =>
            {
                return (IFunc)Assembly.Load(CMSConfig.CMSCommonInstance).CreateInstance(CMSConfig.CMSCommonInstanceForTemplate);
            });       
        }
    }
}
