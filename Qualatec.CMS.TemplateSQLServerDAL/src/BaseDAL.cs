/*
 * Holds two static fields, a common data-access object and a cache, each fetched at type
 * initialization and shared by every user.
 */
using Qualatec.Base.Common;
using Qualatec.CMS.Plugin;
using Qualatec.CMS.Model;
using Qualatec.CMS.ComSqlDAL;

namespace Qualatec.CMS.TemplateSQLServerDAL
{
    public class BaseDAL
    {
        public BaseDAL()
        {
        }

        public static ICommonDAL mICommonDAL = ICommonDALAccess.GetInstance();
        public static ICache mICache = ICacheAccess.GetInstance();
    }
}
