/*
 * Renders one content item through the template engine when the Id query value is an integer
 * naming existing content; the engine receives only that id and the label "内容". A non-integer id
 * or an unknown id gets a plain text message instead.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Solsabex.Common;
using Solsabex.BLL;
using Solsabex.TemplateJet;
namespace Solsabex.Web
{
    public partial class view : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string Id = Request.QueryString["Id"];
            if (PageValidate.IsInt(Id))
            {
                if (new Solsabex_Content().Exists(int.Parse(Id)))
                {
                    Object ReadPage = new Solsabex_TemplateJet().doTemplate(null, null, null, null, null, Id, "内容", null);
                    Response.Write(ReadPage.ToString());
                }
                else
                {
                    Response.Write("该内容不存在!");
                }
            }
            else
            {
                Response.Write("参数不正确!");
            }
        }
    }
}
