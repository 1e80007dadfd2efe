using System.Reflection;
using Qualatec.CMS.Config;
using Qualatec.CMS.ComSqlDAL;
namespace Qualatec.CMS.Plugin 
{
    public class ICommonDALAccess
    {  
        private const string mstrpath = "Qualatec.CMS.ComSqlDAL";
        private const string mstrclassName = "Qualatec.CMS.ComSqlDAL.CommonDAL";   
        public static ICommonDAL GetInstance()
        {
            return CacheHelper.GetByICache<ICommonDAL>(CacheKeys.Sys_ICommonDALAccess, SYSConfig.CahceSeconds, ICacheAccess.GetInstance(), () =>
            {
                return (ICommonDAL)Assembly.Load(mstrpath).CreateInstance(mstrclassName);
            });                   
        }
    }
}
