/*
 * Signs the administrator out by removing both login session values, then redirects to the site's
 * home page.
 */
using System;
using System.Web.UI;
using Solsabex.Common;


namespace Solsabex.Web.Super
{
    public class LoginOut : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            GetSession.Del("AdminId");
            GetSession.Del("AdminLoginName");
            Response.Redirect("/index.aspx");
        }
    }
}
