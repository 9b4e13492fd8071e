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
            string cachedoamin = ConfigHelper.GetConfigString("CacheDomain");
            object objModel = DataCache.GetCache(cachedoamin+"index_cache");
            if (objModel == null)
            {
                //获取模板相关参数
                string temppath = ConfigHelper.GetConfigString("TemplatePath");
                string tempext = ConfigHelper.GetConfigString("TemplateFileExt");
                int cachetime = int.Parse(ConfigHelper.GetConfigString("ContentCache"));
                string infolist = Fso.ReadFile(Server.MapPath(temppath + "index" + tempext));
                object objintempinfo = null;
                if (infolist != "")
                {
                    objintempinfo = new Solsabex_TemplateJet().doTemplate(infolist, temppath, tempext, null, null, null, "首页", null);
                    DataCache.SetCache(cachedoamin + "index_cache", objintempinfo, DateTime.Now.AddMinutes(cachetime), TimeSpan.Zero);
                    Response.Write(objintempinfo.ToString());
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
