/*
 * Reads through a cache and goes to the data source only on a miss, saving the fetched value
 * before returning it. Get leaves the lookup and the store to delegates supplied by the caller,
 * while GetByICache uses an ICache's Read and Save with a time interval.
 */
using System;
using Qualatec.CMS.Config;
using Qualatec.CMS.Model;
namespace Qualatec.CMS.Plugin
{
    public static class CacheHelper
    {
        /// <summary>
        /// Returns true on a hit and puts the cached value in odata; on false, Get overwrites odata
        /// with the source result, so its value does not matter.
        /// </summary>
        public delegate bool CacheGetter<TCacheDataType>(out TCacheDataType odata);
        /// <summary>
        /// 从缓存中读取缓存型数据如系统配置信息、模型信息、模板文件信息
        /// 当且仅当缓存容器中不存在该项数据时才去数据源中读取，并且在读取后
        /// 将该项数据保存到缓存容器中
        /// </summary>
        /// <typeparam name="TCacheDataType">数据类型</typeparam>
        /// <param name="strCacheKey">缓存数据的名称</param>
        /// <param name="oGetCacheFromCacheContainer">读取缓存容器中缓存的函数</param>
        /// <param name="oGetCacheFromSource">读取数据源中数据的函数</param>
        /// <param name="oSaveCache">保存到缓存容器中的函数</param>
        /// <returns></returns>
        public static TCacheDataType Get<TCacheDataType>(string strCacheKey, CacheGetter<TCacheDataType> oGetCacheFromCacheContainer, Func<TCacheDataType> oGetCacheFromSource, Action<TCacheDataType> oSaveCache)
        {
            TCacheDataType oReturn;
            // A hit returns at once, so neither the source nor the save delegate runs.
            if (oGetCacheFromCacheContainer(out oReturn))
                return oReturn;
            oReturn = oGetCacheFromSource();
            // Whatever the source returned is passed to the save delegate, null included, before
            // being handed back.
            oSaveCache(oReturn);
            return oReturn;
        }

        /// <summary>
        /// 从缓存中读取缓存型数据如系统配置信息、模型信息、模板文件信息
        /// 当且仅当缓存容器中不存在该项数据时才去数据源中读取，并且在读取后
        /// 将该项数据保存到缓存容器中
        /// </summary>
        /// <typeparam name="TCacheDataType">数据类型</typeparam>
        /// <param name="strCacheKey">缓存数据的名称</param>
        /// <param name="doubCacheTimeInterval">缓存频率</param>
        /// <param name="oGetCacheFromSource">读取数据源中数据的函数</param>
        /// <returns></returns>
        public static TCacheDataType GetByICache<TCacheDataType>(string strCacheKey, double doubCacheTimeInterval, ICache mICache,  Func<TCacheDataType> oGetCacheFromSource)
        {
            // Read's result is cast to the requested type, and a null result counts as a miss.
            TCacheDataType oReturn = (TCacheDataType)mICache.Read(strCacheKey);
            if (oReturn!=null)
                return oReturn;
            oReturn = oGetCacheFromSource();
            // The source result is stored under the same key, and doubCacheTimeInterval is passed
            // through to Save unchanged.
            mICache.Save(strCacheKey, oReturn, doubCacheTimeInterval);
            return oReturn;
        }
    }
}
