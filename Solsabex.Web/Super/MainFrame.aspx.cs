/*
 * Admin frame page whose only work is running the root login check on each load.
 */
using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Solsabex.Common;

namespace Solsabex.Web.Super
{
    public class MainFrame : System.Web.UI.Page
    {
        protected HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {
            ClientJs.CheckLoginRoot(this);
            
        }
    }
}
