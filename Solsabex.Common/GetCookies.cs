/*
 * Reads and writes cookies for the current HTTP request. Values are URL-encoded on save and
 * decoded on read, so non-ASCII and separator characters survive.
 */
using System;
using System.Web;

namespace Solsabex.Common
{
    /// <summary>
    /// Cookie读写
    /// </summary>
    public class GetCookies
    {
        /// <summary>
        /// 取得Cookie值，没有则为null
        /// </summary>
        public string GetCookie(string name)
        {
            HttpCookie cookie = HttpContext.Current.Request.Cookies[name];
            return cookie == null ? null : HttpUtility.UrlDecode(cookie.Value);
        }

        /// <summary>
        /// 保存Cookie，hours小时后过期
        /// </summary>
        public void SaveCookie(string name, string value, int hours)
        {
            HttpCookie cookie = new HttpCookie(name, HttpUtility.UrlEncode(value));
            // Expiry is counted from server local time; with zero or negative hours the cookie is
            // already expired when the client receives it.
            cookie.Expires = DateTime.Now.AddHours(hours);
            HttpContext.Current.Response.Cookies.Add(cookie);
        }
    }
}
