/*
 * Session-state helpers for the current request. Values are stored as strings and read back
 * through ToString, and ClientJs.CheckLoginRoot reads AdminId through Get.
 */
using System.Web;

namespace Solsabex.Common
{
    /// <summary>
    /// Session读写
    /// </summary>
    public class GetSession
    {
        /// <summary>
        /// 取得Session值，没有则为null
        /// </summary>
        public static string Get(string key)
        {
            object value = HttpContext.Current.Session[key];
            return value == null ? null : value.ToString();
        }

        /// <summary>
        /// 设置Session值，minutes分钟后过期
        /// </summary>
        public static void Add(string key, string value, int minutes)
        {
            HttpContext.Current.Session[key] = value;
            // Timeout applies to the whole session, not just this key, so each Add resets the
            // expiry of every stored value to minutes.
            HttpContext.Current.Session.Timeout = minutes;
        }

        /// <summary>
        /// 删除Session值
        /// </summary>
        public static void Del(string key)
        {
            HttpContext.Current.Session.Remove(key);
        }
    }
}
