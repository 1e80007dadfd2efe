using System;

namespace Qualatec.CMS.Plugin
{
    /// <summary>
    /// Contract for the cache store used by CacheHelper.GetByICache across the plugins. Keys are
    /// plain strings.
    /// </summary>
    public interface ICache
    {
        /// <summary>
        /// 保存一个object对象
        /// </summary>
        /// <param name="strKey">主键名</param>
        /// <param name="objValue">保存内容</param>
        /// <param name="durationSecond">超时时间
        /// 默认配置文件中为 SYSConfig.CahceSeconds,小于等于0不删除</param>
        bool Save(string strKey, Object objValue, double durationSecond);
        /// <summary>
        /// 查询Cache中是否已存在
        /// </summary>
        /// <param name="strKey"></param>
        bool IsExist(string strKey);
        /// <summary>
        /// 获得一个Cache对象
        /// </summary>
        /// <param name="strKey"></param>
        /// <returns>不存在且无法加载，返回空</returns>
        object Read(string strKey);
        /// <summary>
        /// Removes one entry by its exact key.
        /// </summary>
        void Remove(string strKey);
        /// <summary>
        /// 根据Key值正则表达式来删除Cache项目
        /// </summary>
        /// <param name="pattern">正则表达式</param>
        void RemoveByRegexp(string pattern);
        /// <summary>
        /// 清除所有的缓存
        /// </summary>
        void Clear();
    }
}
