// Stands in for Enterprise Library's Microsoft.Practices.EnterpriseLibrary.Caching.CacheManager:
// the members CacheManage (Qualatec.CMS.Cache) calls, handed on to the framework's cache (System.Web HttpRuntime.Cache).
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Web.Caching;
using Microsoft.Practices.EnterpriseLibrary.Caching.Expirations;

namespace Microsoft.Practices.EnterpriseLibrary.Caching
{
    public class CacheManager
    {
        private static Cache Store
        {
            get { return HttpRuntime.Cache; }
        }

        public int Count
        {
            get { return Store.Count; }
        }

        // Adding an existing key replaces its value.
        public void Add(string key, object value)
        {
            Store.Insert(key, value);
        }

        // refreshAction: the code only ever passes null.
        public void Add(string key, object value, CacheItemPriority scavengingPriority, object refreshAction, AbsoluteTime expiration)
        {
            Store.Insert(key, value, null, expiration.AbsoluteExpirationTime, Cache.NoSlidingExpiration,
                System.Web.Caching.CacheItemPriority.Normal, null);
        }

        public object GetData(string key)
        {
            return Store.Get(key);
        }

        public bool Contains(string key)
        {
            return Store.Get(key) != null;
        }

        public void Remove(string key)
        {
            Store.Remove(key);
        }

        public void Flush()
        {
            List<string> keys = new List<string>();
            foreach (DictionaryEntry entry in Store)
                keys.Add((string)entry.Key);
            foreach (string key in keys)
                Store.Remove(key);
        }
    }
}
