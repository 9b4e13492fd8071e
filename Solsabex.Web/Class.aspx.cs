/*
 * Renders a category listing page through the template engine for the ClassId and page query
 * values, replying with a plain message when the id is not an integer or names no existing
 * category.
 */
using System;
using Solsabex.BLL;
using Solsabex.Common;
using Solsabex.TemplateJet;

namespace Solsabex.Web
{
    public class Class : System.Web.UI.Page
    {
        protected void Page_Load(object sender, System.EventArgs e)
        {
            string classid = Request.QueryString["ClassId"];//栏目ID
            string page = Request.QueryString["page"];//页数
            // A missing or non-integer page number falls back to page 1.
            if (page == null){page = "1";}
            else if (!PageValidate.IsInt(page))
            { page = "1"; }
           //获取栏目静态页结果集输出
            if (PageValidate.IsInt(classid))
            {if (new Solsabex_Class().Exists(int.Parse(classid))){
            object html = new Solsabex_TemplateJet().doTemplate(null,null, null, page, classid, null, "分类", null);
                Response.Write(html.ToString());
            }
            else
            { Response.Write("该分类不存在!"); }
            }
            else { Response.Write("参数不正确!"); }
        }
    }
}
