/*
 * Thin wrappers over the application-wide ASP.NET cache. An entry set here is shared by every
 * request in the application until it expires or is removed.
 */
using System;
using System.Web;

namespace Solsabex.Common
{
    /// <summary>
    /// 站点缓存(ASP.NET Cache)
    /// </summary>
    public class DataCache
    {
        /// <summary>
        /// 取得缓存，没有则为null
        /// </summary>
        public static object GetCache(string CacheKey)
        {
            return HttpRuntime.Cache[CacheKey];
        }

        /// <summary>
        /// 设置缓存
        /// </summary>
        public static void SetCache(string CacheKey, object objObject, DateTime absoluteExpiration, TimeSpan slidingExpiration)
        {
            // Insert replaces any entry already stored under the key. ASP.NET rejects setting both
            // an absolute and a sliding expiration, so one of them must be
            // Cache.NoAbsoluteExpiration or Cache.NoSlidingExpiration.
            HttpRuntime.Cache.Insert(CacheKey, objObject, null, absoluteExpiration, slidingExpiration);
        }

        /// <summary>
        /// 清除缓存
        /// </summary>
        public static void ClearCache(string CacheKey)
        {
            HttpRuntime.Cache.Remove(CacheKey);
        }
    }
}
