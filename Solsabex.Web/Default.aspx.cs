/*
 * Serves the home page from the data cache, rendering the index template and caching the result on
 * a miss; the key is the configured CacheDomain prefix plus "index_cache", the same key the cache
 * management page clears.
 */
using System;
using Solsabex.Common;
using Solsabex.BLL;
using Solsabex.TemplateJet;

namespace Solsabex.Web
{
    public class _default : System.Web.UI.Page
    {
        protected void Page_Load(object sender, System.EventArgs e)
        {
            //获取缓存相关参数
            string cachedomain = ConfigHelper.GetConfigString("CacheDomain");
            object objModel = DataCache.GetCache(cachedomain+"index_cache");
            if (objModel == null)
            {
                //获取模板相关参数
                string temppath = ConfigHelper.GetConfigString("TemplatePath");
                string tempext = ConfigHelper.GetConfigString("TemplateFileExt");
                // ContentCache is read as minutes of absolute expiry, since the sliding window
                // passed below is TimeSpan.Zero.
                int cachetime = int.Parse(ConfigHelper.GetConfigString("ContentCache"));
                string indextemp = Fso.ReadFile(Server.MapPath(temppath + "index" + tempext));
                object html = null;
                // An empty template read renders and caches nothing, so the next request tries the
                // file again.
                if (indextemp != "")
                {
                    html = new Solsabex_TemplateJet().doTemplate(indextemp, temppath, tempext, null, null, null, "首页", null);
                    DataCache.SetCache(cachedomain + "index_cache", html, DateTime.Now.AddMinutes(cachetime), TimeSpan.Zero);
                    Response.Write(html.ToString());
                }
                else { Response.Write("找不到index" + tempext + "模板文件!"); }
            }
            else
            {
                Response.Write(objModel.ToString());
            }
        }
    }
}
