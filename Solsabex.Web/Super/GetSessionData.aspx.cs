/*
 * Writes the admin login name held in the session as plain response text, with caching disabled so
 * every call reads the current value.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Solsabex.Web.Super
{
    public class GetSessionData : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            Response.Cache.SetCacheability(HttpCacheability.NoCache);
            Response.Write(Session["AdminLoginName"]);
        }
    }
}
