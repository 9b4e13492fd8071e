/*
 * HTTP module that rewrites a redirect's Location header just before the headers are sent,
 * percent-encoding each run of non-ASCII characters.
 */
using System;
using System.Text.RegularExpressions;
using System.Web;

namespace Solsabex.Web
{
    /// <summary>
    /// 转向地址中的中文等非ASCII字符按UTF-8编码(如查询关键字)：IIS上的ASP.NET会这样做，Mono不会
    /// </summary>
    public class UrlEncodeRedirect : IHttpModule
    {
        public void Init(HttpApplication application)
        {
            application.PreSendRequestHeaders += delegate(object sender, EventArgs e)
            {
                HttpResponse response = application.Response;
                if (response.RedirectLocation != null)
                {
                    // Only characters above 0x7F are encoded, so '?', '&' and existing %xx escapes
                    // keep their meaning. UrlEncode uses UTF-8, so a run of two Chinese characters
                    // becomes six %xx bytes.
                    response.RedirectLocation = Regex.Replace(response.RedirectLocation, @"[^\x00-\x7F]+", m => HttpUtility.UrlEncode(m.Value));
                }
            };
        }

        public void Dispose()
        {
        }
    }
}
