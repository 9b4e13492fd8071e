/*
 * Renders the public search results page. It takes the so template from the cache or the template
 * folder, builds a where clause that limits results to the two listed class ids and, when a
 * keyword is given, to matching titles, and runs the template engine with the requested page
 * number and that clause. The <%so.key%> placeholder in the engine's output is then replaced by
 * the HTML-encoded keyword before the page is written.
 */
using System;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Solsabex.Common;
using Solsabex.TemplateJet;
using Solsabex.BLL;
namespace Solsabex.Web
{
    public partial class so : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string Page = Request.QueryString["page"];
            if (Page == null)
            {
                Page = "1";
            }
            else
            {
                // Any page value that PageValidate.IsInt rejects falls back to page 1.
                if (!PageValidate.IsInt(Page)) { Page = "1"; }
            }
            string ConfigPath = null;//模板路径
            string ConfigFileExt = null;//模板扩展名
            string ReTemp = null;
            //缓存域名
            string CacheDomain = ConfigHelper.GetConfigString("CacheDomain");
            ConfigPath = ConfigHelper.GetConfigString("TemplatePath");
            ConfigFileExt = ConfigHelper.GetConfigString("TemplateFileExt");

            //页面缓存，加快加载速度
            object so_cache = DataCache.GetCache(CacheDomain + "so_tempcache");
            if (so_cache == null)
            {
                ReTemp = Fso.ReadFile(Server.MapPath(ConfigPath + "so" + ConfigFileExt));
                //写站点缓存
                int ccMinute = int.Parse(ConfigHelper.GetConfigString("TemplateCache"));
                DataCache.SetCache(CacheDomain + "so_tempcache", ReTemp, DateTime.Now.AddMinutes(ccMinute), TimeSpan.Zero);
            }
            else
            {
                ReTemp = so_cache.ToString();
            }
            string Key = FormatInput.NoSql(Request.Params["key"]);
            StringBuilder strwhere = new StringBuilder();
            if (!string.IsNullOrEmpty(Key))
            {
                // Quotes in the keyword are doubled after FormatInput.NoSql has processed it.
                strwhere.Append(" where  classid in(50,51) and (title like '%" + Key.Replace("'", "''") + "%')");
            }
            else
            {
                strwhere.Append(" where  classid in(50,51)");
            }
            Object ReadPage;
            if (!string.IsNullOrEmpty(ReTemp))
            {
                ReadPage = new Solsabex_TemplateJet().doTemplate(ReTemp, ConfigPath, ConfigFileExt, Page, null, null, "搜索", strwhere.ToString());
                // The keyword is HTML-encoded because it is echoed into the page.
                ReTemp = new Solsabex_TemplateJet().Replace(ReadPage.ToString(), "\\<%so.key\\%>", HttpUtility.HtmlEncode(Key));
                Response.Write(ReTemp);
            }
            else
            {
                // An empty template, whether read or cached, produces only this message.
                Response.Write("找不到so" + ConfigFileExt + "模板文件!");
            }
        }
    }

}
