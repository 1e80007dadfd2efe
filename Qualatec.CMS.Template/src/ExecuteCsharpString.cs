/*
 * Memoises the evaluation of C# expression strings through Common.ExcuteCsharpString.Execute.
 * Results are keyed by the trimmed expression in two dictionaries, one for the returned value and
 * one for the success flag. Both dictionaries live in the plugin cache for 12 hours and are also
 * serialised to files under App_Data/CacheData. When the cache is empty they are reloaded from
 * those files, so stored results survive cache expiry and restarts.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Text;
using Qualatec.CMS.Config;
using Qualatec.CMS.Common;

namespace Qualatec.CMS.Template
{
    internal class ExecuteCsharpString
    {
        /// <summary>
        /// One lock shared by all callers, so checking, evaluating and saving both dictionaries
        /// happen one caller at a time.
        /// </summary>
        private static readonly object ExecuteLock = new object();

        public static Object ExecuteString(string expression, ref bool blnExcute)
        {
            expression = expression.Trim();
            string strCachesExecuteCSharpString = Util.GetMapPath("/App_Data/CacheData/ExecuteString_CSharp.data");
            string strCachesExecuteCSharpExceuteBlnString = Util.GetMapPath("/App_Data/CacheData/ExecuteString_CSharp_ExcuteBln.data");

            #region 缓存

            string cacheKey = "ExecuteString_CSharp";
            string cacheExcuteBlnKey = "ExecuteString_CSharp_ExcuteBln";
            // Twelve hours expressed in seconds: 43200.
            double cacheTime = 12 * 60 * 60;
            Plugin.ICache cachemaster = Plugin.ICacheAccess.GetInstance();

            object CacheExecuteString = cachemaster.Read(cacheKey);
            object CacheExecuteBln = cachemaster.Read(cacheExcuteBlnKey);
            // The dictionaries are rebuilt when either cache entry is missing or has an unexpected
            // type, even if the other is still valid.
            if (CacheExecuteString == null || (!(CacheExecuteString is SerializableDictionary<string, object>)) ||
                CacheExecuteBln == null || (!(CacheExecuteBln is SerializableDictionary<string, bool>)))
            {
                SerializableDictionary<string, object> dictionaryValue = null;
                SerializableDictionary<string, bool> dictionaryBln = null;
                string sdata = FileUtil.ReadFile(strCachesExecuteCSharpString);
                string sdataexebln = FileUtil.ReadFile(strCachesExecuteCSharpExceuteBlnString);
                // Deserialises only when both files have content. If either file or either result
                // is missing, both dictionaries start empty, so values and flags never come from
                // different sources.
                if (!string.IsNullOrEmpty(sdata) && !string.IsNullOrEmpty(sdataexebln))
                {
                    dictionaryValue = (SerializableDictionary<string, object>)Common.SerializationHelper.GetObj(sdata, typeof(SerializableDictionary<string, object>));
                    dictionaryBln = (SerializableDictionary<string, bool>)Common.SerializationHelper.GetObj(sdataexebln, typeof(SerializableDictionary<string, bool>));
                }
                if (dictionaryValue == null || dictionaryBln == null)
                {
                    dictionaryValue = new SerializableDictionary<string, object>();
                    dictionaryBln = new SerializableDictionary<string, bool>();
                }
                CacheExecuteString = dictionaryValue;
                CacheExecuteBln = dictionaryBln;

            }

            #endregion

            lock (ExecuteLock)
            {
                // An expression is evaluated again if it is missing from either dictionary.
                if (!(CacheExecuteString as Dictionary<string, object>).ContainsKey(expression) ||
                    !(CacheExecuteBln as Dictionary<string, bool>).ContainsKey(expression))
                {

                    SerializableDictionary<string, object> dictionaryValue = CacheExecuteString as SerializableDictionary<string, object>;
                    SerializableDictionary<string, bool> dictionaryBln = CacheExecuteBln as SerializableDictionary<string, bool>;
                    // The value and the flag are stored whatever the flag says. An expression that
                    // failed therefore keeps its stored result and is not evaluated again while
                    // its entry remains.
                    dictionaryValue.Add(expression, Common.ExcuteCsharpString.Execute(expression, ref blnExcute));
                    dictionaryBln.Add(expression, blnExcute);
                    // Both the cache and the files are rewritten in full after each new
                    // expression, keeping them in step.
                    cachemaster.Save(cacheKey, dictionaryValue, cacheTime);
                    cachemaster.Save(cacheExcuteBlnKey, dictionaryBln, cacheTime);
                    FileUtil.WriteFile(strCachesExecuteCSharpString, Common.SerializationHelper.GetString(typeof(SerializableDictionary<string, object>), dictionaryValue));
                    FileUtil.WriteFile(strCachesExecuteCSharpExceuteBlnString, Common.SerializationHelper.GetString(typeof(SerializableDictionary<string, bool>), dictionaryBln));

                    return dictionaryValue[expression];
                }
                else
                {
                    // On a hit, the stored success flag is copied to the caller's ref parameter,
                    // so callers see the same flag as on the first evaluation.
                    blnExcute = (CacheExecuteBln as SerializableDictionary<string, bool>)[expression];
                    return (CacheExecuteString as SerializableDictionary<string, object>)[expression];
                }
            }
        }
    }
}
