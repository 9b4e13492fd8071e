/*
 * Renders a template string into HTML through a fixed sequence of regex-driven tag substitutions.
 * doTemplate is the entry point. It copies its arguments into instance fields and, when no
 * template text is passed, loads the content or class template file named by the class row,
 * caching the file text. It then runs the text through custom tags, includes, script and style
 * tags and simple placeholders, then the nav, tree, highlight, class, loop and if handlers in that
 * order. The handlers read tag attributes through tagAttVal and the shared static pattern array r.
 * They also share instance state, so a value set by one handler (classid, navurl) is what later
 * handlers see. Several handlers cache rendered fragments under cachedomain plus the tag's
 * cachename attribute.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Text.RegularExpressions;
using Solsabex.Common;
using Solsabex.BLL;
using Solsabex.Model;

namespace Solsabex.TemplateJet
{
    /// <summary>
    /// 模板解析类采用正则表达式进行匹配和替换
    /// </summary>
    public class Solsabex_TemplateJet
    {

        #region 正则表达式
        /// <summary>
        /// Shared patterns, built once by the static constructor below and read by every instance.
        /// The index is the tag kind: 0 include, 1 loop, 2 class, 3 attribute pairs, 4 class
        /// marker, 5 js, 6 css, 7 nav, 8 tree, 9 if, 10 to 13 the title, content, introduction and
        /// subtitle field tags, 14 current. contentfun receives 10 to 13 as plain numbers, so this
        /// order must stay aligned with those calls.
        /// </summary>
        public static Regex[] r = new Regex[15]; //存储正则表达式的字符串数组
        static Solsabex_TemplateJet()
        {
            // IgnoreCase lets template authors write tags in any letter case, e.g. <%LOOP ...%>
            // matches the same as <%loop ...%>.
            RegexOptions regexCompiledOptions = GetRegexCompiledOptions();

            r[0] = new Regex(@"<%inc ([^\[\]\{\}\s]+)%>", regexCompiledOptions);
            // Block tag: the attributes group stops at the first %> and the text group is lazy, so
            // the body runs to the first <%/loop%> after the opening tag; class, tree and if
            // blocks use the same shape.
            r[1] = new Regex(@"(\<%loop\s+(?<attributes>[^\]]*?)\%>(?<text>[\s\S]*?)\<%/loop%>)", regexCompiledOptions);
            r[2] = new Regex(@"(\<%class\s+(?<attributes>[^\]]*?)\%>(?<text>[\s\S]*?)\<%/class%>)", regexCompiledOptions);
            // Parses key="value" pairs inside an attributes group; the Value group keeps its
            // quotes, which tagAttVal strips, and a value cannot itself contain a double quote
            // because the first one ends it.
            r[3] = new Regex(@"(?<Keyword>\w+)\s*=\s*(?<Value>""[^""]*"")");
            // Marker used inside tree item bodies; Css turns <%class=on%> into class="on" for the
            // selected item and deletes it elsewhere.
            r[4] = new Regex(@"<%class=([^\[\]\{\}\s]+)%>", regexCompiledOptions);
            r[5] = new Regex(@"<%js ([^\[\]\{\}\s]+)%>", regexCompiledOptions);
            r[6] = new Regex(@"<%css ([^\[\]\{\}\s]+)%>", regexCompiledOptions);
            // Nav and the field tags below have no closing tag; only their attributes are
            // captured.
            r[7] = new Regex(@"(\<%nav\s+(?<attributes>[^\]]*?)\%>)", regexCompiledOptions);
            r[8] = new Regex(@"(\<%tree\s+(?<attributes>[^\]]*?)\%>(?<text>[\s\S]*?)\<%/tree%>)", regexCompiledOptions);
            r[9] = new Regex(@"(\<%if\s+(?<attributes>[^\]]*?)\%>(?<text>[\s\S]*?)\<%/if\%>)", regexCompiledOptions);
            // Field tags carry attributes such as nohtml and num, e.g. <%title num="20"%>; the
            // plain <%title%> form does not match these because \s+ needs at least one space after
            // the name.
            r[10] = new Regex(@"(\<%title\s+(?<attributes>[^\]]*?)\%>)", regexCompiledOptions);
            r[11] = new Regex(@"(\<%content\s+(?<attributes>[^\]]*?)\%>)", regexCompiledOptions);
            r[12] = new Regex(@"(\<%introduction\s+(?<attributes>[^\]]*?)\%>)", regexCompiledOptions);
            r[13] = new Regex(@"(\<%subtitle\s+(?<attributes>[^\]]*?)\%>)", regexCompiledOptions);
            // Highlight tag, handled by currentCss.
            r[14] = new Regex(@"(\<%current\s+(?<attributes>[^\]]*?)\%>)", regexCompiledOptions);
        }

        #endregion


        #region 字段
        /// <summary>
        /// Page number text passed in by doTemplate; LoopTag turns it into a zero-based page index
        /// only for loop tags that carry a pagesize attribute.
        /// </summary>
        private string _pagenum; // HTML传过来的页码参数  类型
        /// <summary>
        /// Starts as the request's class id, is replaced by the viewed content's class in
        /// doTemplate, and can be overwritten again by ClassTree, so later handlers see the latest
        /// value.
        /// </summary>
        private string _classid; // HTML传过来的类型参数，如果没有则为空
        private string _classname;//类型名称
        /// <summary>
        /// Class list of the resolved class row; ClassTree prefers it over its own classlist
        /// attribute, and currentCss compares it with each tag's id.
        /// </summary>
        private string _classlist;//HTML传过来的类型归属参数，如果没有则为空 
        private string _viewid;//HTML传过来的内容参数，如果没有则为空
        /// <summary>
        /// Set by ClassNavTag from the nav tag's url attribute and read later by showpage to build
        /// class-page links, so nav must be rendered before loop tags that use pagenav.
        /// </summary>
        private string _navurl;//导航地址
        /// <summary>
        /// Page type from doTemplate; IfTag keeps an if block only when its pagetitle attribute
        /// equals this.
        /// </summary>
        private string _pagetitle;//用于判断页面类型
        /// <summary>
        /// Request condition text that doTemplate substitutes for {where} in the template and in
        /// loop tag attributes.
        /// </summary>
        private string _where;//字符处理
        private string _title;//内容标题
        private string _keyword;//内容关键字
        private string _description;//内容描述
        /// <summary>
        /// Parent class id from the class row, another id that currentCss treats as current.
        /// </summary>
        private string _classpre;//只要是关于同级标签时候上级类型
        /// <summary>
        /// Prefix of every cache key written here, so sites sharing one cache keep separate
        /// template and fragment entries.
        /// </summary>
        private string _cachedomain;//缓存区分的站点域名
        #endregion


        #region 属性

        public string pagenum
        {
            set { _pagenum = value; }
            get { return _pagenum; }
        }

        public string classid
        {
            set { _classid = value; }
            get { return _classid; }
        }

        public string classname
        {
            set { _classname = value; }
            get { return _classname; }
        }

        public string classlist
        {
            set { _classlist = value; }
            get { return _classlist; }
        }

        public string viewid
        {
            set { _viewid = value; }
            get { return _viewid; }
        }

        public string navurl
        {
            set { _navurl = value; }
            get { return _navurl; }
        }

        public string pagetitle
        {
            set { _pagetitle = value; }
            get { return _pagetitle; }
        }

        public string where
        {
            set { _where = value; }
            get { return _where; }
        }

        public string title
        {
            set { _title = value; }
            get { return _title; }
        }

        public string keyword
        {
            set { _keyword = value; }
            get { return _keyword; }
        }

        public string description
        {
            set { _description = value; }
            get { return _description; }
        }

        public string classpre
        {
            set { _classpre = value; }
            get { return _classpre; }
        }


        public string cachedomain
        {
            set { _cachedomain = value; }
            get { return _cachedomain; }
        }

        #endregion


        /// <summary>
        /// 指定正则表达式的选项
        /// </summary>
        public static RegexOptions GetRegexCompiledOptions()
        {
            // Used both for the static patterns and for every Replace call, so tag matching is
            // case-insensitive throughout.
            return RegexOptions.IgnoreCase | RegexOptions.Compiled;
        }


        /// <summary>
        /// 正则替换
        /// </summary>
        /// <param name="template">模板</param>
        /// <param name="tag">标签</param>
        /// <param name="value">替换值</param>
        /// <returns></returns>
        public string Replace(string template, string tag, string value)
        {
            // tag is a regular expression, not literal text, which is why callers write \< and \{
            // in their patterns; every match is replaced. The value has $ doubled because $1 or $&
            // in a replacement would otherwise be substituted, so a price "$10" stays "$10". A
            // null or empty value deletes every match instead of leaving the tag in place.
            if (!string.IsNullOrEmpty(value)) template = Regex.Replace(template, tag, value.Replace("$", "$$"), GetRegexCompiledOptions());
            else template = Regex.Replace(template, tag, "", GetRegexCompiledOptions());
            return template;
        }
        /// <summary>
        /// 取得属性的值
        /// </summary>
        /// <param name="Tag">属性标签</param>
        /// <param name="tagContent">属性内容</param>
        /// <returns></returns>
        private string tagAttVal(string Tag, string tagContent)
        {
            // Walks every key="value" pair of the attributes text and returns the first whose key
            // equals tagContent ignoring case. The result is lowercased and unquoted: for
            // cachename="NewsTop" top="5", asking for "top" gives "5" and asking for "cachename"
            // gives "newstop". url, id and where values are lowercased the same way.
            foreach (Match m in r[3].Matches(Tag))
            {
                if (m.Groups["Keyword"].ToString().Trim().ToLower() == tagContent.ToLower())
                {
                    return m.Groups["Value"].ToString().ToLower().Replace("\"", "");
                }
            }
            // null means the attribute is absent; callers test for it with IsNullOrEmpty or !=
            // null, while an attribute written as key="" returns an empty string.
            return null;
        }

        /// <summary>
        /// 模板解析
        /// </summary>
        /// <param name="template">模板代码</param>
        /// <param name="temppath">模板相对于根目录的位置</param>
        /// <param name="tempext">模板扩展名</param>
        /// <param name="strpagenum">页码参数</param>
        /// <param name="strclassid">类型参数</param>
        /// <param name="strid">具体内容编号参数</param>
        /// <param name="pagetype">页面类型参数：index（首页），</param>
        /// <param name="strwhere">字符处理</param>
        /// <returns></returns>
        public object doTemplate(string template, string temppath, string tempext, string strpagenum, string strclassid, string strid,string pagetype, string strwhere)
        {
            #region  初始化变量
            // Every tag handler reads these instance fields rather than parameters, so they must
            // be set before any pass runs; the instance carries them into a later call unless
            // overwritten.
            pagenum = strpagenum;
            classid = strclassid;
            viewid = strid;
            pagetitle = pagetype;
            where = strwhere;
            // Read on each call, so the cache key prefix follows the current configuration.
            cachedomain = ConfigHelper.GetConfigString("CacheDomain");
            #endregion

            // A caller-supplied template skips loading and the database lookup, so title, keyword,
            // description, classname, classlist and classpre keep whatever the instance already
            // held.
            if (string.IsNullOrEmpty(template))
            {
                #region  载入模板数据
                // Any failure in this block (non-numeric viewid, missing configuration value,
                // unreadable file) is caught, and rendering continues with the template as it
                // stood, which may still be empty. temppath and tempext are taken from
                // configuration here, so the passed values reach IncTag only when a template is
                // supplied.
                try
                {
                    temppath = ConfigHelper.GetConfigString("TemplatePath");//取得模板默认路径
                    tempext = ConfigHelper.GetConfigString("TemplateFileExt");//模板后缀
                    //判断是否查看具体内容
                    if (!string.IsNullOrEmpty(viewid))
                    {
                        // For a content page the class comes from the content record, so the class
                        // row below and {classid} refer to the class that owns the item, not to
                        // the class id in the request.
                        Solsabex.Model.Solsabex_Content viewmodel = new Solsabex.BLL.Solsabex_Content().GetModel(int.Parse(viewid));
                        title = viewmodel.Title;
                        keyword = viewmodel.Keyword;
                        description = viewmodel.Description;
                        classid = viewmodel.ClassId.ToString();
                    }
                    // When no class row is found, no template file is read and the class fields
                    // keep their earlier values.
                    DataSet ds = new Solsabex.BLL.Solsabex_Class().GetClassName(classid);
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        DataRow ClassRow = ds.Tables[0].Rows[0];
                        classlist = ClassRow["ClassList"].ToString().Trim();
                        classname = ClassRow["ClassName"].ToString().Trim();
                        classpre = ClassRow["ClassPre"].ToString().Trim();
                        // Cache lifetime in minutes; a setting of 30 keeps a loaded template for
                        // 30 minutes from the time it was read.
                        int temp_cache = int.Parse(ConfigHelper.GetConfigString("TemplateCache"));//模板缓存常量

                        #region 模板载入
                        // Content pages use the class row's ContentTemp file and class pages its
                        // ClassTemp file; when neither viewid nor classid is set, nothing is
                        // loaded.
                        if (!string.IsNullOrEmpty(viewid))//是否为内容模板
                        {
                            string tempname = ClassRow["ContentTemp"].ToString().Trim();
                            // The key is cachedomain + file name + "_tempcache", the same scheme
                            // IncTag uses, so a file used both as a page and as an include shares
                            // one entry.
                            object TemplateCache = DataCache.GetCache(cachedomain + tempname + "_tempcache");
                            if (TemplateCache == null)//如果模板缓存为空载入模板文件缓存
                            {
                                // The file is located as temppath + name + tempext under the site
                                // root, e.g. "/templates/" + "news" + ".html" maps
                                // /templates/news.html to its physical path.
                                template = Fso.ReadFile(HttpContext.Current.Server.MapPath(temppath + tempname + tempext));
                                DataCache.SetCache(cachedomain + tempname + "_tempcache", template, DateTime.Now.AddMinutes(temp_cache), TimeSpan.Zero);//添加缓存，缓存为temp_cache分钟
                            }
                            else
                            {
                                template = TemplateCache.ToString(); //模板文件的缓存数据
                            }
                        }
                        else
                        {
                            if (!string.IsNullOrEmpty(classid))
                            {
                                string tempname = ClassRow["ClassTemp"].ToString().Trim();
                                object TemplateCache = DataCache.GetCache(cachedomain + tempname + "_tempcache");
                                if (TemplateCache == null)//如果模板缓存为空载入模板文件缓存
                                {
                                    template = Fso.ReadFile(HttpContext.Current.Server.MapPath(temppath + tempname + tempext));
                                    DataCache.SetCache(cachedomain + tempname + "_tempcache", template, DateTime.Now.AddMinutes(temp_cache), TimeSpan.Zero);//添加缓存，缓存为temp_cache分钟
                                }
                                else
                                {
                                    template = TemplateCache.ToString(); //模板文件的缓存数据
                                }
                            }
                        }
                        #endregion
                        // {classname} is filled only in a freshly loaded template;
                        // <%content.classname%> below carries the class name in every case.
                        template = Replace(template, @"\{classname\}", classname); //类型名
                    }
                }
                catch { }
                #endregion
            }
            // Custom tags run first so their content may contain any later tag. Includes come next
            // so included fragments pass through every remaining step. Custom tags written inside
            // included files are not expanded, because this pass has already run.
            template = DiyTag(template);//自定义标签替换
            template = IncTag(template, temppath, tempext);//区域替换
            template = JsTag(template);//加载JS
            template = CssTag(template);  //加载css
            template = Replace(template, @"\<%content.classname\%>", classname);//类型名称
            // copytime becomes the four-digit current year and rnd the current year, month and day
            // as eight digits, a value that changes once a day.
            template = Replace(template, @"\<%config.copytime\%>", DateTime.Now.ToString("yyyy"));
            template = Replace(template, @"\<%config.rnd\%>", DateTime.Now.ToString("yyyyMMdd"));
            #region 替换具体内容
            // Meta and title tags are filled only on content pages; on other pages these tags stay
            // in the output as written.
            if (!string.IsNullOrEmpty(viewid))
            {
                string keywords = "";
                string descriptions = "";
                // Both meta tags are emitted as soon as either value is present, so a keyword with
                // no description still produces a description tag with empty content.
                if (!string.IsNullOrEmpty(keyword) || !string.IsNullOrEmpty(description))
                {
                    keywords = "<meta name=\"keywords\" content=\"" + keyword + "\" />\r\n";
                    descriptions = "<meta name=\"description\" content=\"" + description + "\" />\r\n";
                }
                // HTML is stripped from the title before it goes into the page.
                template = Replace(template, @"\<%show.title\%>", FormatInput.ClearHtml(title));//标题
                template = Replace(template, @"\<%show.keywords\%>", keywords);//关键词
                template = Replace(template, @"\<%show.description\%>", descriptions);//描述
                template = Replace(template, @"\{viewid\}", viewid);//打包路径
            }
            #endregion
            // Uses classid after it may have been replaced by the content's class.
            template = Replace(template, @"\{classid\}", classid);//打包路径
            template = Replace(template, @"\{classlist\}", classlist);//打包路径
            // Loop tag attributes get a copy of where without double quotes, since a quote inside
            // an attribute value would end it early for the attribute parser. Everywhere else
            // {where} gets the original text, or is removed when where is empty.
            if (!string.IsNullOrEmpty(where))
            {
                string loopwhere = where.Replace("\"", "");
                template = r[1].Replace(template, lm => LoopWhere(lm, loopwhere));//循环标签属性中的条件值
                template = Replace(template, @"\{where\}", where);//打包路径
            }
            else { template = Replace(template, @"\{where\}", ""); }//打包路径
            // Order matters. Nav sets navurl, which showpage reads from LoopTag. The tree may
            // overwrite classid before the highlight, class and loop passes read it. ClassTag
            // expands loops nested in its bodies per class before the general loop pass. If blocks
            // are decided last, after their bodies are already rendered.
            template = ClassNavTag(template);//向导标签
            template = ClassTree(template);//特殊的无限级菜单显示标签
            template = currentCss(template);//高亮显示
            template = ClassTag(template);//无限级菜单显示标签
            template = LoopTag(template);//数据表循环显示标签
            template = IfTag(template);//栏目判断显示标签
            // The result is the rendered string, returned typed as object.
            return template;
        }


        /// <summary>
        /// 在循环标签属性中填入条件值
        /// </summary>
        private static string LoopWhere(Match lm, string value)
        {
            // Rewrites one loop tag match, substituting {where} only inside its attributes and
            // leaving the body untouched. start is the attributes offset within the match: if the
            // match begins at 100 and the attributes at 108, start is 8. The first 8 characters
            // are kept, the edited attributes follow, and the rest resumes after 8 plus the
            // original attributes length.
            Group g = lm.Groups["attributes"];
            int start = g.Index - lm.Index;
            // $ is doubled because value serves as a regex replacement.
            string attrs = Regex.Replace(g.Value, @"\{where\}", value.Replace("$", "$$"), RegexOptions.IgnoreCase);
            return lm.Value.Substring(0, start) + attrs + lm.Value.Substring(start + g.Length);
        }

        #region 解析模板区域标签

        /// <summary>
        /// 包含文件标签：通过外部区域文件包含到执行文件
        /// </summary>
        /// <param name="template">模板代码</param>
        /// <param name="temppath">模板相对于根目录的位置</param>
        /// <param name="tempext">模板扩展名</param>
        /// <returns></returns>
        private string IncTag(string template, string temppath, string tempext)
        {
            // The same lifetime setting as page templates; a missing or non-numeric value throws
            // here, outside doTemplate's try block.
            int temp_cache = int.Parse(ConfigHelper.GetConfigString("TemplateCache"));//模板缓存常量
            // Matches are taken from the template before any replacement, so an include tag inside
            // an included file stays as written. string.Replace swaps every occurrence of the tag,
            // so a file included twice is inserted at both places on its first match.
            foreach (Match m in r[0].Matches(template))
            {
                string path = m.Groups[1].ToString();
                // With temppath "/templates/" and tempext ".html", <%inc header%> reads
                // /templates/header.html.
                string mappath = HttpContext.Current.Server.MapPath(temppath + path + tempext);
                // Cached under the same key format as full page templates.
                object TemplateCache = DataCache.GetCache(cachedomain + path + "_tempcache");
                if (TemplateCache == null)//如果模板缓存为空载入模板文件缓存
                {
                    string temp = Fso.ReadFile(mappath);
                    DataCache.SetCache(cachedomain + path + "_tempcache", temp, DateTime.Now.AddMinutes(temp_cache), TimeSpan.Zero);//添加缓存，缓存为temp_cache分钟
                    template = template.Replace(m.Groups[0].Value.Trim(), temp);
                }
                else
                {
                    template = template.Replace(m.Groups[0].Value.Trim(), TemplateCache.ToString());
                }
            }
            return template;
        }

        /// <summary>
        /// JS标签
        /// </summary>
        /// <param name="template">模板代码</param>
        /// <returns></returns>
        private string JsTag(string template)
        {
            foreach (Match m in r[5].Matches(template))
            {
                // The tag holds the path without extension: <%js /js/common%> becomes a script
                // element whose src is /js/common.js.
                string fileurl = "<script Language=\"JavaScript\" type=\"text/JavaScript\" src=\"" + m.Groups[1].ToString() + ".js\"></script>";
                template = template.Replace(m.Groups[0].Value.Trim(), fileurl);
            }
            return template;
        }

        /// <summary>
        /// css标签
        /// </summary>
        /// <param name="template">模板代码</param>
        /// <returns></returns>
        private string CssTag(string template)
        {
            foreach (Match m in r[6].Matches(template))
            {
                // <%css /css/site%> becomes a link element for /css/site.css.
                string mcss = "<link href=\"" + m.Groups[1].ToString() + ".css\" rel=\"stylesheet\" type=\"text/css\" />";
                template = template.Replace(m.Groups[0].Value.Trim(), mcss);
            }
            return template;
        }
        #endregion
        //////////////////////////////////////////////////////
        #region 区域（区域）

        private string Css(string strcss, string isnull)
        {
            //取得模版里面的标签
            foreach (Match m in r[4].Matches(strcss))
            {
                // A non-empty isnull turns each <%class=name%> into class="name"; an empty one
                // deletes the marker, so only the selected tree item carries the class attribute.
                if (isnull != "")
                {
                    string classname = "class=\"" + m.Groups[1].ToString() + "\"";
                    strcss = strcss.Replace(m.Groups[0].Value, classname);
                }
                else
                {
                    strcss = strcss.Replace(m.Groups[0].Value.Trim(), "");
                }
            }
            return strcss;
        }
        /// <summary>
        /// 当前对应的字符是否需要显示
        /// </summary>
        private string currentCss(string template)
        {
            // Each <%current id=".." css=".."%> is either replaced with a class attribute or
            // deleted. The leading space lets the tag sit right after an element name:
            // <li<%current id="3" css="on"%>> becomes <li class="on">.
            string attributes = ""; //定义Nav标签里面的所包含的属性所保存的变量
            string loopString = "";//定义当前标签
            foreach (Match m in r[14].Matches(template))
            {
                attributes = m.Groups["attributes"].ToString(); //取得属于Nav标签里面的某一个属性值所保存的变量
                loopString = m.Groups[0].Value;//取得属性标签的正则匹配项

                // id and css come back lowercased from tagAttVal, so the comparisons below see
                // lowercase text.
                string showid = tagAttVal(attributes, "id"); //状态显示编号
                string cssname = tagAttVal(attributes, "css");

                #region 栏目顶级判断
                // Matches when id is the current class, its parent, or equal to the class list
                // value.
                if (showid == classid || showid == classpre || showid == classlist)
                {
                    template = template.Replace(loopString.Trim(), " class=\"" + cssname + "\"");
                }
                #endregion

                #region 栏目级判断
                string rawurl = HttpContext.Current.Request.RawUrl;//当前URL
                // The query string is cut off, so /list-3.aspx?page=2 compares as /list-3.aspx.
                if (rawurl.IndexOf('?') > 0) rawurl = rawurl.Substring(0, rawurl.IndexOf('?'));
                if (showid == rawurl)
                {
                    template = template.Replace(loopString.Trim(), " class=\"" + cssname + "\"");
                }
                else
                {
                    // When the first check already replaced the tag, nothing is left for this to
                    // remove, so either match keeps the highlight.
                    template = template.Replace(loopString, "");
                }
                #endregion
            }
            return template;
        }
        #endregion

        //////////////////////////////////////////////////////


        #region 解析自定义标签
        private string DiyTag(string template)
        {
            // Loads every custom tag row without a filter and replaces <%Tag%> with that row's
            // Content.
            Solsabex.BLL.Solsabex_Tag mymodel = new Solsabex.BLL.Solsabex_Tag(); //自定义标签逻辑层.
            DataSet DSmymodel = mymodel.GetList("");
            if (DSmymodel.Tables[0].Rows.Count > 0)
            {
                int j = DSmymodel.Tables[0].Rows.Count;
                for (int id = 0; id < j; id++)
                {
                    // The Tag column is inserted into a regular expression unescaped, so tag names
                    // are read as pattern text. Rows are applied in the returned order, so content
                    // inserted by one row can be replaced by a later row.
                    template = Replace(template, @"\<%" + DSmymodel.Tables[0].Rows[id]["Tag"].ToString().Trim() + @"\%>", DSmymodel.Tables[0].Rows[id]["Content"].ToString());
                }
            }
            return template;
        }
        #endregion


        #region 解析模板标签

        /// <summary>
        /// 如果标签
        /// </summary>
        /// <param name="template">模板代码</param>
        /// <returns></returns>
        private string IfTag(string template)
        {
            // Each if block is replaced by its trimmed body when its pagetitle attribute equals
            // the page type given to doTemplate, and removed otherwise. Attribute values are
            // lowercased, so pagetitle="Index" matches only when the page type is passed as
            // "index".
            string each = null, attributes = null, pagetitlesele = null;
            foreach (Match m in r[9].Matches(template))
            {
                // Group 1 is the outer parentheses of the pattern, the whole block, the same text
                // as group 0.
                each = m.Groups[1].ToString();
                attributes = m.Groups["attributes"].ToString();
                pagetitlesele = tagAttVal(attributes, "pagetitle");
                if (pagetitle == pagetitlesele)
                {
                    template = template.Replace(m.Groups[0].ToString().Trim(), m.Groups["text"].ToString().Trim());
                }
                else
                {
                    template = template.Replace(each.Trim(), "");
                }
            }
            return template;
        }

        #region 向导标签
        /// <summary>
        /// 向导标签
        /// </summary>
        /// <param name="template">模板代码，标签属性：cachename缓存名称，cachetime缓存时间，url类型URL路径，list分隔符号</param>
        /// <returns></returns>
        private string ClassNavTag(string template)
        {
            // Renders one link per class id in the current class's ClassList, joined by the list
            // attribute, in place of the nav tag.
            string attributes = "";  //定义标签里面的所包含的属性所保存的变量
            string cachename = "";  //缓存名称
            string list = ""; //导航标签
            string cachetime = "";  //缓存时间
            string loopString = ""; //整个标签

            // The loop only records attributes, so with several nav tags the last one's values are
            // used and only its text is replaced.
            foreach (Match m in r[7].Matches(template))
            {
                attributes = m.Groups["attributes"].ToString(); //取得属标签里面的某一个属性值所保存的变量
                cachename = tagAttVal(attributes, "cachename");    //缓存名称
                cachetime = tagAttVal(attributes, "cachetime");	//缓存时间
                // Stored in the instance field because showpage also builds links from it.
                navurl = tagAttVal(attributes, "url");  //类型编号连接Url
                list = tagAttVal(attributes, "list"); // 导航标签
                loopString = m.Groups[0].Value;  //整个标签
            }
            #region 取出缓存数据
            // A cache hit skips all the queries below and inserts the stored fragment as is.
            object TemplateCache = DataCache.GetCache(cachedomain + cachename);  //定义一个object类型的对象，将模板加缓存，循环时候直接读取缓存后面代码就不会执行一次循环的时候查询一次数据了。
            if (TemplateCache == null)  //判断缓存
            {
                string strclass = "";
                Solsabex.BLL.Solsabex_Class classbll = new Solsabex.BLL.Solsabex_Class();
                // A non-numeric or empty classid renders nothing and leaves the nav tag in place.
                if (PageValidate.IsInteger(classid))
                {
                    try
                    {
                        DataSet dsclass = classbll.GetClassListById(int.Parse(classid));
                        if (dsclass.Tables[0].Rows.Count > 0)
                        {
                            DataRow classRow = dsclass.Tables[0].Rows[0];
                            strclass = classRow["ClassList"].ToString().Trim();

                            // ClassList is split on commas and each id is looked up in turn, so
                            // "1,4,9" produces up to three links in that order; ids with no row
                            // are skipped.
                            string[] splittls = strclass.Split(',');
                            strclass = "";
                            foreach (string tlsname in splittls)
                            {
                                DataSet dschild = classbll.GetClassListByClassId(tlsname);
                                if (dschild.Tables[0].Rows.Count > 0)
                                {
                                    DataRow classRow_child = dschild.Tables[0].Rows[0];

                                    string classname_child = classRow_child["ClassName"].ToString().Trim();
                                    // Link target: a class with content links to itself. A class
                                    // with no content links to its first child whose classpre is
                                    // this class, lowest ClassOrder then ClassList, or to itself
                                    // when it has none.
                                    DataSet DS_Content_child = new Solsabex.BLL.Solsabex_Content().QueryClassId((int)classRow_child["id"]);
                                    if (DS_Content_child.Tables[0].Rows.Count > 0)
                                    {
                                        // With navurl "/list-" and classid "12" this appends <a
                                        // href=/list-12.aspx>Name</a> followed by the separator.
                                        strclass = strclass + "<a href=" + navurl + classRow_child["classid"].ToString().Trim() + ".aspx" + ">" + classname_child + "</a>" + list + "";
                                    }
                                    else
                                    {
                                        string temp_sql = " classpre='" + classRow_child["classid"].ToString().Trim() + "' Order By ClassOrder  Asc, ClassList  Asc";
                                        DataSet DS_Class_child = new Solsabex.BLL.Solsabex_Class().GetPreFirst(0, temp_sql);
                                        if (DS_Class_child.Tables[0].Rows.Count > 0)
                                        {
                                            strclass = strclass + "<a href=" + navurl + DS_Class_child.Tables[0].Rows[0]["classid"].ToString() + ".aspx" + ">" + classname_child + "</a>" + list + "";
                                        }
                                        else
                                        {
                                            strclass = strclass + "<a href=" + navurl + classRow_child["classid"].ToString().Trim() + ".aspx" + ">" + classname_child + "</a>" + list + "";
                                        }
                                    }
                                }
                            }
                            // Drops the final separator: with list " | ", "A | B | " becomes "A |
                            // B".
                            if (!string.IsNullOrEmpty(list) && strclass.EndsWith(list)) strclass = strclass.Substring(0, strclass.Length - list.Length);//去掉最后的分隔符
                            template = template.Replace(loopString, strclass);
                            // The fragment is cached only when a cachetime is given; it must be a
                            // whole number of minutes, or Convert throws after the tag has already
                            // been replaced.
                            if (!string.IsNullOrEmpty(cachedomain + cachename) && !string.IsNullOrEmpty(cachetime)) DataCache.SetCache(cachedomain + cachename, strclass, DateTime.Now.AddMinutes(Convert.ToInt32(cachetime)), TimeSpan.Zero);
                        }
                        else
                        {
                            // No row for the class: the nav tag is removed.
                            template = template.Replace(loopString, "");
                        }
                    }
                    catch { }
                }
            }
            else
            {
                // On a cache hit the nav tag is replaced with the stored fragment.
                template = template.Replace(loopString, TemplateCache.ToString());
            }
            #endregion
            return template;
        }
        #endregion

        #region 树型无限级类型循环标签
        /// <summary>
        /// 类型树型循环标签
        /// </summary>
        /// <param name="template">模板代码，标签属性：cachename缓存名称，cachetime缓存时间，classlist前台获取类型列表</param>
        /// <returns></returns>
        private string ClassTree(string template)
        {
            // Expands each tree tag into one copy of its body per matching class, marking the
            // current class.
            string attributes = "";  //定义标签里面的所包含的属性所保存的变量
            string text = "";//定义标签的内容
            string loopString = ""; //整个标签
            string tlsid = null;
            string cachename = null;
            string cachetime = "";  //缓存时间
            string strclass = "";  //

            foreach (Match m in r[8].Matches(template))
            {
                // Reset per tag so values from the previous tree tag do not leak into this one.
                tlsid = null;
                cachename = null;
                strclass = "";
                cachetime = "";

                attributes = m.Groups["attributes"].ToString(); //取得属标签里面的某一个属性值所保存的变量
                text = m.Groups["text"].ToString();//标签文本
                loopString = m.Groups[0].Value;//取得属性标签的正则匹配项
                cachename = tagAttVal(attributes, "cachename");
                // With no class list from the page, the tag's classlist attribute is used and also
                // becomes the current classid for every later handler.
                if (string.IsNullOrEmpty(classlist))
                {
                    tlsid = tagAttVal(attributes, "classlist");
                    classid = tlsid;
                }
                else
                {
                    tlsid = classlist;
                }
                #region 取出缓存数据

                // Each tree tag has its own cache key, built from its cachename attribute.
                object TemplateCache = DataCache.GetCache(cachedomain + cachename);  //定义一个object类型的对象，将模板加缓存，循环时候直接读取缓存后面代码就不会执行一次循环的时候查询一次数据了。

                if (TemplateCache == null)  //判断缓存
                {
                    cachetime = tagAttVal(attributes, "cachetime");  //缓存时间
                    //查询数据
                    try
                    {
                        Solsabex.BLL.Solsabex_Class mymodel = new Solsabex.BLL.Solsabex_Class(); //类型数据逻辑层.
                        // Only the first id of the list reaches the query: "3,7" selects visible
                        // classes (classshow=0) below the top level (ClassSd>1) whose classlist
                        // text contains 3. When tlsid is null, Split throws and the catch leaves
                        // the tag in the output.
                        string[] classids = tlsid.Split(',');
                        DataSet DSmymodel = mymodel.GetList(" classshow=0 and ClassSd>1 and instr(classlist," + classids[0] + ")> 0 ");
                        int j = DSmymodel.Tables[0].Rows.Count;
                        if (j > 0)
                        {
                            for (int id = 0; id < j; id++)
                            {
                                // Each copy loses trailing whitespace and the first also loses
                                // leading whitespace, so joined items do not pile up blank lines
                                // from the template layout.
                                string itemtext = text.TrimEnd();
                                if (id == 0) itemtext = itemtext.TrimStart();

                                string ClassID = DSmymodel.Tables[0].Rows[id]["ClassID"].ToString();
                                itemtext = Replace(itemtext, @"\<%ClassID\%>", ClassID);//编号替换
                                itemtext = Replace(itemtext, @"\<%ClassName\%>", DSmymodel.Tables[0].Rows[id]["ClassName"].ToString());//将ClassName替换成变量的数据内容

                                // Only the row equal to the current classid keeps its
                                // <%class=...%> marker as a class attribute.
                                if (classid == ClassID)
                                {
                                    itemtext = Css(itemtext, "1");
                                }
                                else
                                {
                                    itemtext = Css(itemtext, "");
                                }

                                strclass += itemtext;
                            }
                            // With no matching rows this step is skipped and the tree tag stays in
                            // the template.
                            template = template.Replace(loopString, strclass);
                            // Cached only when cachetime is given.
                            if (!string.IsNullOrEmpty(cachedomain + cachename) && !string.IsNullOrEmpty(cachetime)) DataCache.SetCache(cachedomain + cachename, strclass, DateTime.Now.AddMinutes(Convert.ToInt32(cachetime)), TimeSpan.Zero);
                        }
                    }
                    catch { }
                }
                else
                {
                    template = template.Replace(loopString, TemplateCache.ToString());
                }
                #endregion
            }
            return template;
        }
        #endregion

        #region 类型循环标签
        /// <summary>
        /// 类型循环标签
        /// </summary>
        /// <param name="template">模板代码，标签属性：class类型编号参数(多个用逗号隔开)</param>
        /// <returns></returns>
        private string ClassTag(string template)
        {
            //定义循环标签里面的属性所保存的局部变量
            string attributes = "";  //定义标签里面的所包含的属性所保存的变量
            string text = "";//定义标签的内容
            string loopString = ""; //整个标签
            string strclass = "";  //类型

            foreach (Match m in r[2].Matches(template))
            {
                // Reset per class tag.
                strclass = null;
                string strclasslist = null;
                string strlistframclass = "";

                attributes = m.Groups["attributes"].ToString(); //取得属标签里面的某一个属性值所保存的变量
                text = m.Groups["text"].ToString();//判断值是否一致否则不显示内容
                loopString = m.Groups[0].Value;//取得属性标签的正则匹配项

                // The class attribute lists ids, so "2,5" becomes the filter "id in(2,5)". A
                // single non-integer id, or no attribute at all, leaves the filter null, and
                // GetList is called with null.
                strclass = tagAttVal(attributes, "class"); //核心参数类型
                if (!string.IsNullOrEmpty(strclass))
                {
                    string[] split = strclass.Split(',');
                    if (split.Length > 0)
                    {
                        strclasslist = "id in(";
                        foreach (string spstrname in split)
                        {
                            if (PageValidate.IsInteger(spstrname))
                            {
                                strclasslist += spstrname + ",";
                            }
                            else { strclasslist = null; break; }
                        }
                        // Removes the trailing comma and closes the list: "id in(2,5," becomes "id
                        // in(2,5)".
                        if (strclasslist != null) strclasslist = strclasslist.Substring(0, strclasslist.Length - 1) + ")";
                    }
                }
                try
                {
                    Solsabex.BLL.Solsabex_Class mymodel = new Solsabex.BLL.Solsabex_Class(); //类型数据逻辑层.
                    DataSet dsclass = mymodel.GetList(strclasslist);
                    if (dsclass.Tables[0].Rows.Count > 0)
                    {
                        int j = dsclass.Tables[0].Rows.Count;
                        for (int id = 0; id < j; id++)
                        {
                            // Same whitespace trimming as the tree tag.
                            string itemtext = text.TrimEnd();//去除末行空白
                            if (id == 0) itemtext = itemtext.TrimStart();//去除首行空白
                            #region 标签属性
                            // Only with an id filter: {class.classid} becomes this row's id and
                            // loop tags in the body are expanded right away, so a nested loop with
                            // class="{class.classid}" lists that class's own content.
                            if (strclasslist != null)
                            {
                                string[] split = strclass.Split(',');
                                if (split.Length > 0)
                                {
                                    // With a single id every row's copy loses leading whitespace,
                                    // not just the first.
                                    if (split.Length == 1) itemtext = itemtext.TrimStart();
                                    itemtext = Replace(itemtext, @"\{class.classid}", dsclass.Tables[0].Rows[id]["Id"].ToString());//类型标签
                                    itemtext = LoopTag(itemtext);//数据表循环显示标签
                                }
                            }
                            string ID = dsclass.Tables[0].Rows[id]["Id"].ToString();
                            // Runs after the nested LoopTag, so <%ID%> inside a nested loop body
                            // already holds content ids and only the remaining ones receive the
                            // class id.
                            itemtext = Replace(itemtext, @"\<%ID\%>", ID);//编号替换
                            itemtext = Replace(itemtext, @"\<%ClassName\%>", dsclass.Tables[0].Rows[id]["ClassName"].ToString());//将ClassName替换成变量的数据内容
                            #endregion
                            strlistframclass += itemtext; //循环生成模版显示类型列表
                        }
                    }
                    else
                    {
                        strlistframclass = "";
                    }
                    // Replaces every identical copy of this tag. With zero rows the tag is
                    // removed, while an exception leaves it in place.
                    template = template.Replace(loopString, strlistframclass); //这个是将系統數據插入到指定的地方模板里
                }
                catch { }
            }
            return template;

        }
        #endregion

        #region 数据表循环标签
        /// <summary>
        /// 数据表循环标签
        /// </summary>
        /// <param name="template">模板代码，标签属性：cachename缓存名称，cachetime时间，class栏目编号显示内容，top显示条数，recommend推荐属性，order排序，isshow显示属性,pagesize翻页条数,id单条ID编号调用,where自定义字符串,jspage翻页样式,pagenav上下页</param>
        /// <returns></returns>
        private string LoopTag(string template)
        {
            //定义循环标签里面的属性所保存的局部变量
            string attributes = "";  //定义标签里面的所包含的属性所保存的变量
            string text = "";//定义标签的内容
            string loopString = ""; //整个标签
            string cachename = ""; //缓存名称
            string cachetime = "";  //缓存时间
            string strclass = "";  //类型
            string strjspage = null;
            string strids = null;
            string strtop = null;
            string strrecommend = null;
            string strorder = null;
            string strisshow = null;
            string strpagesize = null;
            string strwhere = null;
            string strpagenav = null;

            foreach (Match m in r[1].Matches(template))
            {
                // Every attribute is reset per loop tag so an unspecified attribute does not
                // inherit the previous tag's value.
                strclass = null;
                strtop = null;
                strrecommend = null;
                strorder = null;
                strisshow = null;
                strpagesize = null;
                strwhere = null;
                strpagenav = null;
                strjspage = null;
                strids = null;

                attributes = m.Groups["attributes"].ToString(); //取得属标签里面的某一个属性值所保存的变量
                text = m.Groups["text"].ToString();//标签文本
                loopString = m.Groups[0].Value;//取得属性标签的正则匹配项
                cachename = tagAttVal(attributes, "cachename"); //缓存名称
                cachetime = tagAttVal(attributes, "cachetime"); //缓存时间
                strclass = tagAttVal(attributes, "class"); //栏目编号
                strtop = tagAttVal(attributes, "top"); //前置条数
                strrecommend = tagAttVal(attributes, "recommend"); //推荐属性
                strorder = tagAttVal(attributes, "order"); //排序
                strisshow = tagAttVal(attributes, "isshow"); //显示属性
                strpagesize = tagAttVal(attributes, "pagesize"); //翻页条数
                strids = tagAttVal(attributes, "id"); //指定的ID
                strwhere = tagAttVal(attributes, "where"); //自定义字符串
                strjspage = tagAttVal(attributes, "jspage"); //翻页样式
                strpagenav = tagAttVal(attributes, "pagenav"); //翻页按钮
                #region 缺省参数(ID排序)
                // Without order or id the newest records come first by id; with id but no order,
                // no ORDER BY is appended.
                if (string.IsNullOrEmpty(strorder) && string.IsNullOrEmpty(strids))
                {
                    strorder = "  order by id desc ";
                }
                #endregion
                // A cache hit bypasses the query and the paging script entirely.
                object TemplateCache = DataCache.GetCache(cachedomain + cachename);  //定义一个object类型的对象，将模板加缓存，循环时候直接读取缓存后面代码就不会执行一次循环的时候查询一次数据了。
                if (TemplateCache == null)  //判断缓存
                {

                    //查询数据
                    try
                    {
                        string strwherecolumn = "";//条件
                        // Without pagesize the page size falls back to top, or to int.MaxValue so
                        // every row fits on one page; top "5" gives a page size of 5.
                        if (string.IsNullOrEmpty(strpagesize)) { strpagesize = strtop ?? int.MaxValue.ToString(); } //没有翻页条数和前置条数时显示全部
                        // top="5" becomes the SQL fragment " top 5".
                        if (!string.IsNullOrEmpty(strtop)) strtop = " top " + strtop;
                        // class, id and recommend are parsed as integers; a non-numeric value
                        // throws and the catch leaves the tag unrendered. Any non-empty isshow
                        // adds isshow=1.
                        if (!string.IsNullOrEmpty(strclass)) strwherecolumn += "  ClassId=" + int.Parse(strclass) + " and"; //栏目编号
                        if (!string.IsNullOrEmpty(strids)) strwherecolumn += " id=" + int.Parse(strids) + " and";
                        if (!string.IsNullOrEmpty(strrecommend)) strwherecolumn += " IsRecommend=" + int.Parse(strrecommend) + " and";
                        if (!string.IsNullOrEmpty(strisshow)) strwherecolumn += " isshow=1 and";
                        if (strwherecolumn != "")
                        {
                            // Each condition ends in " and", so the last three characters are
                            // dropped: "  ClassId=3 and" becomes " where   ClassId=3 ".
                            strwherecolumn = " where " + strwherecolumn.Substring(0, strwherecolumn.Length - 3);
                            if (!string.IsNullOrEmpty(strwhere))
                            {
                                // With column conditions present, the first five characters of the
                                // where attribute are dropped and " and " is prefixed, so
                                // where="where hits>10" becomes " and  hits>10". Without them the
                                // attribute is appended unchanged and must supply its own where
                                // keyword.
                                strwhere = strwhere.Trim().Substring(5);
                                strwhere = " and " + strwhere;
                            }
                        }
                        StringBuilder strsql = new StringBuilder();
                        // top="5" class="3" yields "select  top 5 * from Solsabex_Content   where
                        // ClassId=3   order by id desc ".
                        strsql.Append("select " + strtop + " * from Solsabex_Content ");
                        strsql.Append(strwherecolumn);
                        strsql.Append(strwhere);
                        strsql.Append(strorder);
                        string strloop = "";
                        //是否需要数据翻页处理
                        if (PageValidate.IsInteger(strpagesize))
                        {
                            Solsabex.BLL.Solsabex_Content mymodel = new Solsabex.BLL.Solsabex_Content(); //数据表逻辑层.
                            // All matching rows are fetched and the page is cut out of them in
                            // memory.
                            DataSet DSmymodel = mymodel.GetList(strsql.ToString());
                            int recordCount = DSmymodel.Tables[0].Rows.Count;//一共的条数
                            // The request page number is used only when the tag itself has a
                            // numeric pagesize. It is clamped to at least 1 and made zero-based,
                            // so pagenum "3" gives page 2 and pagenum "0" gives page 0.
                            int page = PageValidate.IsInteger(tagAttVal(attributes, "pagesize")) && PageValidate.IsInteger(pagenum) ? Math.Max(Convert.ToInt32(pagenum), 1) - 1 : 0; //当前页，只有翻页循环按页码取
                            int pagesize = Convert.ToInt32(strpagesize); //分页数量
                            // The page count rounds up: 25 records at 10 per page give 2 full
                            // pages plus a remainder, so 3 pages.
                            int total = recordCount / pagesize;
                            int pagetotal = recordCount % pagesize == 0 ? total : total + 1; //总页数
                            DataTable dtlist = DSmymodel.Tables[0]; //暂存查询结果的DataTable对象
                            if (dtlist.Rows.Count > 0) //如果记录数据大于0
                            {
                                int pagemax;
                                // The last page stops at the row count, so page 2 of size 10 over
                                // 25 rows covers rows 20 to 24; a page past the end renders no
                                // items.
                                if (page * pagesize + pagesize > dtlist.Rows.Count)
                                {
                                    pagemax = dtlist.Rows.Count;
                                }
                                else
                                { pagemax = page * pagesize + pagesize; }
                                for (int id = page * pagesize; id < pagemax; id++)
                                {
                                    string itemtext = text.TrimEnd();
                                    // Only the first row of the whole result trims leading
                                    // whitespace, so items on later pages keep it.
                                    if (id == 0) itemtext = itemtext.TrimStart();

                                    // <%N%> counts across the whole result, so the first item on
                                    // page 3 with size 10 shows 21.
                                    itemtext = Replace(itemtext, @"\<%N\%>", Convert.ToString(id + 1));//计数器
                                    itemtext = Replace(itemtext, @"\<%ID\%>", DSmymodel.Tables[0].Rows[id]["Id"].ToString());//编号常量
                                    // contentfun fills both the plain field tag and its attributed
                                    // variants; the last argument is the index into r for that
                                    // field (10 title, 12 introduction, 13 subtitle, 11 content).
                                    itemtext = contentfun(itemtext, DSmymodel.Tables[0].Rows[id]["Title"].ToString(), @"\<%title\%>", 10);//文章标题
                                    itemtext = Replace(itemtext, @"\<%ClassId\%>", DSmymodel.Tables[0].Rows[id]["ClassId"].ToString());//栏目编号
                                    itemtext = contentfun(itemtext, DSmymodel.Tables[0].Rows[id]["introduction"].ToString(), @"\<%introduction\%>", 12);//文章简介
                                    itemtext = contentfun(itemtext, DSmymodel.Tables[0].Rows[id]["subtitle"].ToString(), @"\<%subtitle\%>", 13);//文章副题
                                    itemtext = Replace(itemtext, @"\<%author\%>", DSmymodel.Tables[0].Rows[id]["author"].ToString());//作者
                                    itemtext = contentfun(itemtext, DSmymodel.Tables[0].Rows[id]["content"].ToString(), @"\<%content\%>", 11);//文章内容
                                    itemtext = Replace(itemtext, @"\<%bigpic\%>", DSmymodel.Tables[0].Rows[id]["bigpic"].ToString());//图片
                                    itemtext = Replace(itemtext, @"\<%redirecturl\%>", DSmymodel.Tables[0].Rows[id]["redirecturl"].ToString());//重定向的URL
                                    itemtext = Replace(itemtext, @"\<%hits\%>", DSmymodel.Tables[0].Rows[id]["hits"].ToString());//阅读次数
                                    // Dates are written as yyyy-MM-dd; a null posttime throws and
                                    // the catch leaves the tag unrendered.
                                    itemtext = Replace(itemtext, @"\<%posttime\%>", Convert.ToDateTime(DSmymodel.Tables[0].Rows[id]["posttime"]).ToString("yyyy-MM-dd"));//发布时间
                                    strloop += itemtext;
                                }
                                // Only non-paginated results are cached, since a paged fragment
                                // depends on the request's page number.
                                if (!string.IsNullOrEmpty(cachedomain + cachename) && !string.IsNullOrEmpty(cachetime) && !PageValidate.IsInteger(tagAttVal(attributes, "pagesize"))) DataCache.SetCache(cachedomain + cachename, strloop, DateTime.Now.AddMinutes(Convert.ToInt32(cachetime)), TimeSpan.Zero);
                            }
                            else
                            {
                                // Placeholder text shown when the query returns no rows; it is not
                                // cached.
                                strloop = "暂无内容";
                            }
                            if (PageValidate.IsInteger(tagAttVal(attributes, "pagesize")))//当加入翻页符号
                            {
                                StringBuilder myscript = new StringBuilder();
                                myscript.Append("\r\n<script language=JavaScript>\r\n");
                                // The script constructs the client-side ehepages pager with the
                                // total page count and the one-based current page, reading the
                                // page from the page argument. jspage "2" calls PageNavs; any
                                // other value, "1" by default, calls PageNav.
                                myscript.Append("var _$doPage = new ehepages('_$doPage');\r\n");
                                myscript.Append("_$doPage.PageCount =" + pagetotal + ";\r\n");
                                myscript.Append("_$doPage.page =" + (page + 1) + ";\r\n");
                                myscript.Append("_$doPage.ArgName = 'page';\r\n");
                                if (string.IsNullOrEmpty(strjspage)) strjspage = "1";
                                if (strjspage == "2")
                                {
                                    myscript.Append("_$doPage.PageNavs(" + strjspage + ");\r\n");
                                }
                                else
                                {
                                    myscript.Append("_$doPage.PageNav(" + strjspage + ");\r\n");
                                }

                                myscript.Append("</script>\r\n");
                                // Every <%page%> in the template is replaced wherever it stands,
                                // not only inside this loop.
                                template = Replace(template, @"\<%page\%>", myscript.ToString());//页码 
                            }
                            // string.Replace swaps every identical copy of this tag for the same
                            // rendered text.
                            template = template.Replace(loopString, strloop); //这个是将系統數據插入到指定的地方模板里
                        }
                    }
                    catch { }
                }
                else
                {
                    template = template.Replace(loopString, TemplateCache.ToString());
                }
                // pagenav runs even on a cache hit; showpage fills the previous and next
                // placeholders from the viewed content, using the same order as this loop.
                if (!string.IsNullOrEmpty(strpagenav))
                {
                    template = showpage(template, viewid, strorder);
                }
            }
            return template;

        }
        #endregion


        #region 通用文章处理
        /// <summary>
        /// 通用文章处理
        /// </summary>
        /// <param name="temp">模板代码</param>
        /// <param name="content">需要替换的内容</param>
        /// <param name="reg">正则表达式匹配</param>
        /// <param name="n">表达式集合索引</param>
        /// <returns></returns>
        private string contentfun(string temp, string content, string reg, int n)
        {
            // The field value is HTML-decoded once, and the plain tag (reg) receives it unchanged.
            // Each attributed tag found by r[n] then applies nohtml (strip HTML through ClearHtml)
            // and num (GetSubString with that count).
            string decoded = FormatInput.HtmlDecode(content);
            string attributes = "";  //定义标签里面的所包含的属性所保存的变量
            string loopString = ""; //整个标签
            temp = Replace(temp, reg, decoded);
            foreach (Match m in r[n].Matches(temp))
            {
                // Convert.ToBoolean gives false for a missing nohtml attribute and throws for
                // values other than true or false.
                bool nohtml = false;
                string strnum = null;
                attributes = m.Groups["attributes"].ToString(); //取得属标签里面的某一个属性值所保存的变量
                loopString = m.Groups[0].Value;//取得属性标签的正则匹配项
                nohtml = Convert.ToBoolean(tagAttVal(attributes, "nohtml")); //是否删除HTML标签
                strnum = tagAttVal(attributes, "num"); //截取字符数
                if (nohtml)
                {
                    // decoded is reused across matches, so a second attributed tag receives text
                    // already stripped or shortened by the first.
                    decoded = FormatInput.ClearHtml(decoded);
                }
                if (strnum != null)
                {
                    decoded = FormatInput.GetSubString(decoded, int.Parse(strnum));
                }
                // The whole matched tag serves as the pattern, so identical attributed tags are
                // all replaced on the first match.
                temp = Replace(temp, loopString, decoded);
            }
            return temp;
        }
        #endregion

        #region 同级文件上下页
        /// <summary>
        /// 同级文件上下页
        /// </summary>
        /// <param name="template">模板文件</param>
        /// <param name="id">显示的关键ID</param>
        /// <param name="order">排序方法</param>
        /// <returns></returns>
        private string showpage(string template, string id, string order)
        {
            // Lists every content id and title of the current class in the loop's order, then
            // finds the viewed item and its neighbours; classid must be numeric or int.Parse
            // throws.
            string strsql = "select Id ,Title from Solsabex_Content where classid=" + int.Parse(classid) + order;
            DataSet DSmymodel = new Solsabex.BLL.Solsabex_Content().GetList(strsql);
            int j = DSmymodel.Tables[0].Rows.Count;
            string previousurl = "", previoustitle = "", nexturl = "", nexttitle = "";
            for (int index = 0; index < j; index++)
            {
                // Only the row equal to the viewed id matters; if it is absent, all four
                // placeholders become empty and only backurl is filled.
                int rowid = (int)DSmymodel.Tables[0].Rows[index]["Id"];
                if (rowid == int.Parse(id))
                {
                    // "Next" is the row before the viewed one in this order. With the default
                    // order by id desc and rows 9, 7, 4, viewing 7 gives next 9 and previous 4.
                    // Viewing 9 makes next point to the class page, with the class name as its
                    // title.
                    if (index == 0)
                    {
                        nexturl = navurl + classid + ".aspx";
                        nexttitle = classname;
                    }
                    else
                    {
                        int nextid = (int)DSmymodel.Tables[0].Rows[index - 1]["Id"];
                        nexturl = "/show-" + nextid + ".aspx";
                        nexttitle = DSmymodel.Tables[0].Rows[index - 1]["title"].ToString();
                    }
                    // When the viewed item is the last row, "previous" points back to the class
                    // page.
                    if (j == index + 1)
                    {
                        previousurl = navurl + classid + ".aspx";
                        previoustitle = classname;
                    }
                    else
                    {
                        int previousid = (int)DSmymodel.Tables[0].Rows[index + 1]["Id"];
                        previousurl = "/show-" + previousid + ".aspx";
                        previoustitle = DSmymodel.Tables[0].Rows[index + 1]["title"].ToString();
                    }
                    break;
                }
            }
            // Literal replacements, not regex, so these tags must be written exactly as shown, in
            // lowercase.
            template = template.Replace("<%previousurl%>", previousurl);
            template = template.Replace("<%previoustitle%>", previoustitle);
            template = template.Replace("<%nexturl%>", nexturl);
            template = template.Replace("<%nexttitle%>", nexttitle);
            // backurl is the class page link built from the nav url, e.g. "/list-" + "12" +
            // ".aspx".
            template = template.Replace("<%backurl%>", navurl + classid + ".aspx");
            return template;
        }
        #endregion
        #endregion

    }
}
