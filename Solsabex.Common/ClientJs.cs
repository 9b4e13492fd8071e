/*
 * Admin page helpers. CheckLoginRoot sends a visitor with no AdminId in session state to the
 * super-admin login page. Show and ShowAndRedirect register a startup alert script that runs when
 * the page loads in the browser.
 */
using System.Web;
using System.Web.UI;

namespace Solsabex.Common
{
    /// <summary>
    /// 客户端脚本与登录检查
    /// </summary>
    public class ClientJs
    {
        /// <summary>
        /// 未登录的管理员转到登录页
        /// </summary>
        public static void CheckLoginRoot(Page page)
        {
            if (GetSession.Get("AdminId") == null)
            {
                // Redirect(string) ends the response, so the rest of the page never runs for a
                // visitor without an AdminId.
                page.Response.Redirect(page.ResolveUrl("~/Super/Login.aspx"));
            }
        }

        /// <summary>
        /// 弹出提示
        /// </summary>
        public static void Show(Page page, string message)
        {
            // Both Show and ShowAndRedirect register under the key "message" for the page type, so
            // only the first such script in a request is emitted. Each text is JavaScript-encoded
            // so that quotes in it cannot close the string literal.
            page.ClientScript.RegisterStartupScript(page.GetType(), "message", "alert('" + HttpUtility.JavaScriptStringEncode(message) + "');", true);
        }

        /// <summary>
        /// 弹出提示后转到指定地址
        /// </summary>
        public static void ShowAndRedirect(Page page, string message, string url)
        {
            page.ClientScript.RegisterStartupScript(page.GetType(), "message", "alert('" + HttpUtility.JavaScriptStringEncode(message) + "');location.href='" + HttpUtility.JavaScriptStringEncode(url) + "';", true);
        }
    }
}
