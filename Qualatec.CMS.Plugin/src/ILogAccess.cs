/*
 * Supplies the ILog and IContentClickLog implementations by loading the assembly named by
 * mstrNamespace and creating the class named by the matching constant through reflection. Each
 * getter goes through CacheHelper.GetByICache with its own fixed key, SYSConfig.CahceSeconds as
 * the duration and the ICacheAccess instance. The reflection call is passed in as the loader
 * lambda.
 */
using System.Reflection;

using Qualatec.CMS.Config;
namespace Qualatec.CMS.Plugin
{
    public class ILogAccess
    {
        //加载CMS接口
        private const string mstrNamespace = "Qualatec.CMS.Log";//程序集命名空间.如果要调用非本项目里的分布式文件，在这个地方还要指定为.dll结尾的文件
        private const string mstrLogClassName = mstrNamespace + ".LogManage";//可以自由改变，实现ILog接口的类的完全限定名(含命名空间的类名)，嵌套类型是用加号分割开的
        private const string mstrContentCilckLogClassName = mstrNamespace + ".ContentClickLogManage";

        public static ILog GetInstance()
        {
            return CacheHelper.GetByICache<ILog>("Sys_Assembly_ILogAccess", SYSConfig.CahceSeconds, ICacheAccess.GetInstance(), () => (ILog)Assembly.Load(mstrNamespace).CreateInstance(mstrLogClassName));
        }
        public static IContentClickLog GetContentClickInstance()
        {
            return CacheHelper.GetByICache<IContentClickLog>("Sys_Assembly_IContentClickAccess", SYSConfig.CahceSeconds, ICacheAccess.GetInstance(), () => (IContentClickLog)Assembly.Load(mstrNamespace).CreateInstance(mstrContentCilckLogClassName));
        }
    }
}
