/*
 * Wraps an Enterprise Library cache manager so that each saved item gets an absolute expiration
 * and its key is recorded in a '#'-delimited index string kept in the same cache under
 * "cms_AllCacheKeys". Save stores the item, then AddKey trims the cache through FlushCacheKeys
 * once the item count reaches mintMaxCacheNum, and then appends the key to the index.
 * RemoveByRegexp and RemoveKeysByEnumSubmitResult read that index to evict keys by pattern. Every
 * instance shares one static lock object, and Remove, AddKey, Clear and FlushCacheKeys check their
 * condition both before and inside the lock.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Qualatec.Base;
using Microsoft.Practices.EnterpriseLibrary.Caching;
using Microsoft.Practices.EnterpriseLibrary.Caching.Expirations;
using Qualatec.CMS.Plugin;
using System.Text.RegularExpressions;
using Qualatec.Base.Common;

namespace Qualatec.CMS.Cache
{
    /// <summary>
    /// 缓存类别
    /// </summary>
    public class CacheManage : ICache
    {
        /// <summary>
        /// 创建缓存对象
        /// </summary>
        public CacheManager m_CacheBase = CacheFactory.GetCacheManager();
        /// <summary>
        /// 最大缓存数量
        /// </summary>
        public int mintMaxCacheNum = 300;
        /// <summary>
        /// Fallback lifetime in seconds, used by Save when the caller passes zero or a negative
        /// duration.
        /// </summary>
        private const double m_DurationSecond = 300;
        /// <summary>
        /// 保存缓存信息。
        /// </summary>
        /// <param name="strKey"></param>
        /// <param name="objValue"></param>
        /// <param name="durationSecond"></param>
        /// <returns></returns>
        public bool Save(string strKey, object objValue, double durationSecond)
        {
            // An empty key or a null value stores nothing and reports false.
            if (TypeHelper.IsEmpty(strKey) || objValue == null)
                return false;
            lock (lockCacheManage)
                m_CacheBase.Add(strKey, objValue, CacheItemPriority.Normal, null, new AbsoluteTime(TimeSpan.FromSeconds(durationSecond <= 0 ? m_DurationSecond : durationSecond)));

            // Runs after the add so that AddKey's Contains check finds the item; a key whose item
            // is already gone is not indexed.
            this.AddKey(strKey);
            return true;
        }

        /// <summary>
        /// 删除一项缓存数据
        /// </summary>
        /// <param name="strKey"></param>
        public void Remove(string strKey)
        {
            if (TypeHelper.IsEmpty(strKey))
                return;
            // Checked once without the lock to avoid locking for absent keys, and again inside it
            // because another thread may remove the item in between. The key stays in the index
            // string; later passes skip it through their own Contains or Remove checks.
            if (!m_CacheBase.Contains(strKey))
                return;
            lock (lockCacheManage)
            {
                if (m_CacheBase.Contains(strKey))
                {
                    lock (lockCacheManage)
                        m_CacheBase.Remove(strKey);
                }
            }
        }

        /// <summary>
        /// 清除全部缓存数据
        /// </summary>
        public void Clear()
        {

            // Flush drops every item, the key index included, so GetAllKeys returns null
            // afterwards.
            if (m_CacheBase.Count > 0)
            {
                lock (lockCacheManage)
                {
                    if (m_CacheBase.Count > 0)
                        lock (lockCacheManage)
                            this.m_CacheBase.Flush();
                }
            }
        }

        /// <summary>
        /// 读取缓存信息。
        /// </summary>
        /// <param name="strKey"></param>
        /// <returns></returns>
        public object Read(string strKey)
        {
            // Returns null for an empty key; GetData also yields null for a missing or expired
            // item.
            if (TypeHelper.IsEmpty(strKey))
                return null;

            lock (lockCacheManage)
                return m_CacheBase.GetData(strKey);
        }

        /// <summary>
        /// 缓存是否存在
        /// </summary>
        /// <param name="strKey"></param>
        /// <returns></returns>
        public bool IsExist(string strKey)
        {
            lock (lockCacheManage)
                return m_CacheBase.Contains(strKey);
        }

        ///具有列表功能的缓存
        /// <summary>
        /// 所有Key键
        /// </summary>
        /// <returns></returns>
        public string GetAllKeys()
        {
            // Returns the raw index, such as "#a##b#", or null when nothing has been indexed or
            // after Clear.
            return (string)m_CacheBase.GetData("cms_AllCacheKeys");
        }

        /// <summary>
        /// 按照Key键缓存
        /// </summary>
        /// <param name="strKey"></param>
        public void AddKey(string strKey)
        {

            if (TypeHelper.IsEmpty(strKey))
                return;
            if (!m_CacheBase.Contains(strKey))
                return;
            // Trimming runs before the key is appended, so a key not yet in the index cannot be
            // evicted by this pass.
            this.FlushCacheKeys();
            lock (lockCacheManage)
            {
                if (m_CacheBase.Contains(strKey))
                {
                    lock (lockCacheManage)
                    {

                        // Each key is wrapped in '#', so saving "a" and then "b" gives "#a##b#".
                        // The Contains test on "#b#" keeps a key from being listed twice, and Add
                        // stores the longer string under the same index key.
                        object objAllKeys = m_CacheBase.GetData("cms_AllCacheKeys");
                        if (objAllKeys == null)
                            m_CacheBase.Add("cms_AllCacheKeys", "#" + strKey + "#");
                        else
                            if (!objAllKeys.ToString().Contains("#" + strKey + "#"))
                                m_CacheBase.Add("cms_AllCacheKeys", objAllKeys + "#" + strKey + "#");
                    }
                }
            }
        }

        /// <summary>
        /// 按正则清除Key缓存
        /// </summary>
        /// <param name="pattern"></param>
        public void RemoveByRegexp(string pattern)
        {
            if (TypeHelper.IsEmpty(pattern))
                return;
            if (m_CacheBase.Contains("cms_AllCacheKeys"))
            {
                object objKeys = m_CacheBase.GetData("cms_AllCacheKeys");
                if (objKeys == null)
                    return;
                // Splitting "#a##b#" on '#' gives empty pieces around the keys, and the IsEmpty
                // test skips them.
                string[] arrKey = objKeys.ToString().Split('#');
                string strKey;
                for (int i = 0; i < arrKey.Length; i++)
                {
                    strKey = arrKey[i];
                    // The pattern may match anywhere in the key and ignores case, so "news"
                    // removes both "News_1" and "top_news".
                    if (TypeHelper.IsEmpty(strKey) || !Regex.IsMatch(strKey, pattern, RegexOptions.IgnoreCase))
                        continue;
                    Remove(strKey);
                }
            }
        }

        private void FlushCacheKeys()
        {
            // Does nothing until the cache, with the index entry counted, holds at least
            // mintMaxCacheNum items.
            if (!m_CacheBase.Contains("cms_AllCacheKeys") || m_CacheBase.Count < mintMaxCacheNum)
                return;

            lock (lockCacheManage)
            {
                if (!m_CacheBase.Contains("cms_AllCacheKeys") || m_CacheBase.Count < mintMaxCacheNum)
                    return;
                lock (lockCacheManage)
                {
                    object objAllKeys = m_CacheBase.GetData("cms_AllCacheKeys");
                    if (objAllKeys == null)
                        m_CacheBase.Add("cms_AllCacheKeys", "#");
                    else
                    {
                        StringBuilder newAllKey = new StringBuilder();
                        newAllKey.Append("#");
                        int i = 0;
                        // Sets how many live indexed items to evict. With mintMaxCacheNum 300 and
                        // 305 items, 305 - 300 + 1 = 6, which leaves 299 if enough indexed keys
                        // are still live.
                        int num = m_CacheBase.Count - this.mintMaxCacheNum + 1;
                        string[] arrKey = objAllKeys.ToString().Split('#');
                        if (arrKey.Length > 0)
                        {
                            // Walks the index from its last entry backwards, so the most recently
                            // appended keys are evicted first. Survivors are written back in the
                            // order visited, and keys no longer in the cache are dropped from the
                            // index.
                            for (int k = arrKey.Length - 1; k >= 0; k--)
                            {
                                if (!string.IsNullOrEmpty(arrKey[k]) && m_CacheBase.Contains(arrKey[k]))
                                {
                                    i++;
                                    if (i <= num)
                                        m_CacheBase.Remove(arrKey[k]);
                                    else
                                        newAllKey.Append(arrKey[k] + "#");
                                }
                            }
                        }
                        m_CacheBase.Add("cms_AllCacheKeys", newAllKey.ToString());
                    }
                }
            }
        }

        public  EnumSubmitResult RemoveKeysByEnumSubmitResult(EnumSubmitResult oEnumSubmitResult, string strDelReg)
        {
            // Only an ok result evicts the keys matching strDelReg; the result is returned
            // unchanged so a caller can pass it straight through.
            if (oEnumSubmitResult == EnumSubmitResult.ok)
            {
                RemoveByRegexp(strDelReg);
            }

            return oEnumSubmitResult;
        }
        /// <summary>
        /// Static, so every CacheManage instance serializes on the same lock; nested locks on it by
        /// the same thread re-enter without blocking.
        /// </summary>
        private static readonly object lockCacheManage = new object();
    }
}
