/*
 * Lets an administrator remove rendered output from the data cache: the home page, each template,
 * and the per-category list and tree entries. Every key is the configured CacheDomain prefix plus
 * a name, so cachedomain must be set in Page_Load before any button handler runs, which the page
 * lifecycle ensures on postback. Each handler writes the names it removed into its label,
 * separated by red bars, or leaves the label empty when nothing was cached.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Solsabex.Common;
///<summary>
///缓存管理类
///</summary>
namespace Solsabex.Web.Super
{
    public class Center : System.Web.UI.Page
    {
        protected HtmlForm form1;
        protected LinkButton ClearAllCache;
        protected LinkButton ClearIndex;
        protected Label index;
        protected LinkButton tempcache;
        protected Label temptip;
        protected LinkButton classnode;
        protected Label list;
        protected LinkButton treecache;
        protected Label tree;

        public string cachedomain { get; set; }
        protected void Page_Load(object sender, EventArgs e)
        {
            ClientJs.CheckLoginRoot(this);
            cachedomain = ConfigHelper.GetConfigString("CacheDomain");
            
        }
        //清空所有缓存
        protected void ClearAll(object sender, System.EventArgs e)
        {
            //删除Index
            ClearIndexCache(this, null);
            //删除Template文件夹下的模板
            ClearTempCache(this, null);
            //清空设定List缓存
            ClearListCache(this, null);
            //更新tree缓存
            ClearTreeCache(this, null);
        }
        //清空首页缓存
        protected void ClearIndexCache(object sender, System.EventArgs e)
        {
            // Removes the same key the home page stores its rendered output under.
            if (DataCache.GetCache(cachedomain + "index_cache") != null)
            {
                DataCache.ClearCache(cachedomain + "index_cache");
                index.Text = "index_cache";
            }
            else
            { index.Text = ""; }
            index.Visible = true;
        }
        //清空模版缓存
        protected void ClearTempCache(object sender, System.EventArgs e)
        {
            bool nonecleared = true;
            string temppath = ConfigHelper.GetConfigString("TemplatePath");
            string tempext = ConfigHelper.GetConfigString("TemplateFileExt");
            // Points the shared Fso root at the mapped template folder and lists its items to
            // derive one cache name per template file.
            Fso.SetRootPath(System.Web.HttpContext.Current.Server.MapPath(temppath));
            List<FsoItem> items = Fso.GetItems(Fso.GetRootPath());
            temptip.Text = "";
            foreach (FsoItem doc in items)
            {
                // The extension is cut off by length only: "index.html" with extension ".html"
                // gives "index" and the key prefix plus "index_tempcache".
                string tempfile = doc.Name.Substring(0, doc.Name.Length - tempext.Length);//除掉后缀的模版名字
                if (DataCache.GetCache(cachedomain + tempfile + "_tempcache") != null)//如果缓存存在
                {
                    DataCache.ClearCache(cachedomain + tempfile + "_tempcache");//清空缓存tempfile.cache   
                    temptip.Text += tempfile + "_tempcache <font color=red>|</font> ";
                    nonecleared = false;
                }
            }
            // Resetting when nothing was removed keeps the label empty, as the other handlers do.
            if (nonecleared) temptip.Text = "";
            temptip.Visible = true;
        }
        ///<summary>
        /// 清空缓存-每个栏目更新列表缓存
        ///</summary>
        protected void ClearListCache(object sender, System.EventArgs e)
        {
            ReadWriteConfig rwc = new ReadWriteConfig();
            string classcache = rwc.GetListValue("classcache");//列表缓存存放文件
            // The classcache setting is a comma-separated list of format patterns; each is filled
            // with every category's ClassId, e.g. a pattern "list_{0}" with ClassId 5 gives the
            // key name "list_5".
            string[] cacheclass = classcache.Split(',');
            list.Text = "";
            bool nonecleared = true;
            foreach (string filename in cacheclass)
            {
                // The category list is queried again for each pattern.
                DataSet ds = new Solsabex.BLL.Solsabex_Class().GetList(null);
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    string filepath = string.Format(filename, dr["ClassId"].ToString());
                    if (DataCache.GetCache(cachedomain + filepath) != null)
                    {
                        DataCache.ClearCache(cachedomain + filepath);
                        list.Text += filepath + " <font color=red>|</font> ";
                        nonecleared = false;
                    }
                }
                
            }
            if (nonecleared) list.Text = "";
            list.Visible = true;

        }
        ///<summary>
        /// 清空缓存-每个栏目更新树缓存
        ///</summary>
        protected void ClearTreeCache(object sender, System.EventArgs e)
        {
            ReadWriteConfig rwc = new ReadWriteConfig();
            string treecache = rwc.GetListValue("treecache");//树型缓存存放文件
            string[] cacheclass = treecache.Split(',');
            tree.Text = "";
            bool nonecleared = true;
            foreach (string filename in cacheclass)
            {
                DataSet ds = new Solsabex.BLL.Solsabex_Class().GetList(null);
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    // Tree entries use the same pattern scheme as the list entries, but are filled
                    // with each category's ClassList value instead of its ClassId.
                    string filepath = string.Format(filename, dr["ClassList"].ToString());
                    if (DataCache.GetCache(cachedomain + filepath) != null)
                    {
                        DataCache.ClearCache(cachedomain + filepath);
                        tree.Text += filepath + " <font color=red>|</font> ";
                        nonecleared = false;
                    }
                }

            }
            if (nonecleared) tree.Text = "";
            tree.Visible = true;
        }
    }
}
