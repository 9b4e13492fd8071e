using System.Web;

namespace Solsabex.Common
{
    /// <summary>
    /// 请求信息
    /// </summary>
    public class PageRequest
    {
        /// <summary>
        /// 取得客户端IP
        /// </summary>
        public static string GetIP()
        {
            return HttpContext.Current.Request.UserHostAddress;
        }
    }
}
