/*
 * Renders the not-found page by reading the "_404" template from the configured template folder,
 * running its source through the template engine and writing the result to the response.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Solsabex.Common;
using Solsabex.TemplateJet;

namespace Solsabex.Web
{
    public partial class _404 : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string ConfigPath = null;
            string ConfigFileExt = null;
            string c404Temp = null;
            ConfigPath = ConfigHelper.GetConfigString("TemplatePath");//获取模板路径
            ConfigFileExt = ConfigHelper.GetConfigString("TemplateFileExt");//获取模板扩展名
            // The path is TemplatePath, then "_404", then TemplateFileExt, mapped to a physical
            // path; a folder "/tpl/" with extension ".html" gives "/tpl/_404.html".
            c404Temp = Fso.ReadFile(Server.MapPath(ConfigPath + "_404" + ConfigFileExt));//获取模板页面源码 

            // Only the template source, folder, extension and the label "404" are passed; every
            // other argument is null.
            Object ReadPage = new Solsabex_TemplateJet().doTemplate(c404Temp, ConfigPath, ConfigFileExt, null, null, null, "404", null);//模板解析页面信息
            Response.Write(ReadPage.ToString());//向客户端输出错误页面
        }
    }
}
