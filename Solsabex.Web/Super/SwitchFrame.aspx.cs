/*
 * Serves an admin frame page whose only code-behind work is ClientJs.CheckLoginRoot, which checks
 * the administrator login on every load.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Solsabex.Common;
namespace Solsabex.Web.Super
{
    public partial class SwitchFrame : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            ClientJs.CheckLoginRoot(this);
        }
    }
}
