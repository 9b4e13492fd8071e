/*
 * Exercises the running site's public pages over HTTP. Each test adds categories and articles
 * straight through the BLL and DataTests helpers, then fetches pages with a Browser and checks the
 * HTML for exact fragments. The shared SiteFixture supplies the site address, signed-in admin
 * browsers and FreshHome, which clears the cached home page so that data added just before it
 * shows up. Some tests change site state through admin requests or by rewriting template files,
 * and the template test writes those files back in a finally block. Every test class in the "Site"
 * collection shares one site and one database, so each test uses its own distinct titles.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using Solsabex.BLL;
using Xunit;

namespace Solsabex.Tests
{
    /// <summary>
    /// The public pages over HTTP, with data put in through the BLL.
    /// </summary>
    [Collection("Site")]
    public class PublicPageTests
    {
        /// <summary>
        /// The one running site, shared by every test class in the Site collection.
        /// </summary>
        private readonly SiteFixture _site;
        /// <summary>
        /// An anonymous visitor with its own cookie jar. xUnit builds a new class instance for each
        /// test, so cookies don't carry over between tests.
        /// </summary>
        private readonly Browser _browser;

        public PublicPageTests(SiteFixture site)
        {
            _site = site;
            _browser = new Browser(site.Url);
        }

        [Fact]
        public void HomePageListsArticles()
        {
            // AddClass returns the new category id as a string, so it is parsed before it is
            // passed to AddArticle.
            int id = DataTests.AddArticle(int.Parse(DataTests.AddClass("首页栏目")), "首页文章");
            // A plain GET of / could return a home page cached before this article existed.
            // FreshHome clears that cache through the admin first.
            string page = _site.FreshHome();
            Assert.Contains("<a href=\"/show-" + id + ".aspx\">首页文章</a>", page);
            Assert.Contains("首页栏目</a>", page);
            // The home page also renders the imgCode field, the captcha input that Ajax.aspx
            // checks in the feedback test.
            Assert.Contains("name=\"imgCode\"", page);
        }

        [Fact]
        public void CategoryPageListsAndPagesItsArticles()
        {
            string classId = DataTests.AddClass("分页栏目");
            int first = DataTests.AddArticle(int.Parse(classId), "最早的文章");
            // This gives eleven articles, added oldest first. The list shows the newest first, so
            // the first one added is pushed to page 2 and PageCount comes out as 2.
            for (int i = 0; i < 10; i++) DataTests.AddArticle(int.Parse(classId), "分页文章" + i);
            string page = _browser.Get("/list-" + classId + ".aspx?page=2");
            // The paged list pairs each link with a date span. This fragment finds the oldest
            // article on page 2.
            Assert.Contains("<a href=\"/show-" + first + ".aspx\">最早的文章</a> <span>2026-12-01</span>", page);
            // The page writes script variables for the pager in /js/page.js; page is the current
            // page number.
            Assert.Contains("_$doPage.page =2;", page);
            // Fragments ending in </a></li> come from a second list that isn't paged. The newest
            // article still shows there on page 2.
            Assert.Contains("分页文章9</a></li>", page);
            page = _browser.Get("/list-" + classId + ".aspx");
            Assert.Contains("<title>分页栏目 - Solsabex</title>", page);
            // With no page parameter the first page is shown: the newest article is in the paged
            // list and the oldest is not.
            Assert.Contains("分页文章9</a> <span>", page);
            Assert.Contains("分页文章9</a></li>", page);
            Assert.DoesNotContain("最早的文章</a> <span>", page);
            Assert.Contains("_$doPage.PageCount =2;", page);
            Assert.Contains("/js/page.js", page);

            // Class.aspx is the category page requested directly. A non-numeric id and an unknown
            // id each return nothing but a plain message as the whole body.
            Assert.Equal("参数不正确!", _browser.Get("/Class.aspx?ClassId=x"));
            Assert.Equal("该分类不存在!", _browser.Get("/Class.aspx?ClassId=9999"));
        }

        [Fact]
        public void ArticlePageShowsItsArticleWithPreviousAndNext()
        {
            string classId = DataTests.AddClass("文章栏目");
            int older = DataTests.AddArticle(int.Parse(classId), "上一篇文章");
            // The three articles are added in order, so the middle one has a neighbour on each
            // side. The third argument becomes its keywords meta tag.
            int id = DataTests.AddArticle(int.Parse(classId), "本篇文章", "本篇关键词");
            int newer = DataTests.AddArticle(int.Parse(classId), "下一篇文章");
            string page = _browser.Get("/show-" + id + ".aspx");
            Assert.Contains("<title>本篇文章 - Solsabex</title>", page);
            Assert.Contains("<meta name=\"keywords\" content=\"本篇关键词\" />", page);
            Assert.Contains("<div class=\"content\"><p>本篇文章</p></div>", page);
            Assert.Contains("<a href=\"/show-" + older + ".aspx\">上一篇文章</a>", page);
            Assert.Contains("<a href=\"/show-" + newer + ".aspx\">下一篇文章</a>", page);
            // The breadcrumb link has an unquoted href and is matched exactly as rendered.
            Assert.Contains("<a href=/list-" + classId + ".aspx>文章栏目</a>", page);
            // The article page calls the getHits action for its own id;
            // HitCounterCountsOncePerVisitor tests that counter.
            Assert.Contains("Act=getHits&Id=" + id, page);
            // The friendly address and view.aspx must render the same page byte for byte.
            Assert.Equal(page, _browser.Get("/view.aspx?Id=" + id));

            page = _browser.Get("/show-" + older + ".aspx");
            // The oldest article in a new category has no previous article, so its previous slot
            // links back to the category list.
            Assert.Contains("上一篇：<a href=\"/list-" + classId + ".aspx\">文章栏目</a>", page);
            Assert.Equal("该内容不存在!", _browser.Get("/view.aspx?Id=99999"));
        }

        [Fact]
        public void SearchFindsByKeywordInCategories50And51()
        {
            // Only categories 50 and 51 are searched. The category 52 article holds the keyword
            // but must stay out, and the category 51 article lacks it.
            int found = DataTests.AddArticle(50, "可搜索的 O'Neil 文章");
            DataTests.AddArticle(51, "可搜索的其他文章");
            DataTests.AddArticle(52, "可搜索的 O'Neil 但不在范围");
            // The apostrophe is escaped in the URL and must come back HTML-encoded as &#39; in the
            // heading.
            string page = _browser.Get("/so.aspx?key=" + System.Uri.EscapeDataString("O'Neil"));
            Assert.Contains("搜索“O&#39;Neil”的结果", page);
            Assert.Contains("<a href=\"/show-" + found + ".aspx\">", page);
            Assert.DoesNotContain("但不在范围", page);
            Assert.DoesNotContain("其他文章", page);
            // With no key the search page lists articles from those categories unfiltered.
            Assert.Contains("可搜索的其他文章", _browser.Get("/so.aspx"));
        }

        /// <summary>
        /// An article hidden in the admin leaves home, category page and search (a where loop with isshow);
        /// one recommended there shows in the home page's recommended list.
        /// </summary>
        [Fact]
        public void PublicListsHonourTheShowAndRecommendFlags()
        {
            string classId = DataTests.AddClass("显示栏目");
            int shown = DataTests.AddArticle(int.Parse(classId), "显示的文章");
            int hidden = DataTests.AddArticle(int.Parse(classId), "隐藏的文章");
            int found = DataTests.AddArticle(50, "显示的搜索文章");
            int hiddenFound = DataTests.AddArticle(50, "隐藏的搜索文章");
            Browser admin = _site.Admin();
            // The assertions below expect Act=show with ReId=1 to hide the article and
            // Act=recommend with ReId=0 to mark it recommended. These GETs go through the
            // signed-in admin browser.
            admin.Get("/Super/ListContent.aspx?Act=show&Id=" + hidden + "&ReId=1");
            admin.Get("/Super/ListContent.aspx?Act=show&Id=" + hiddenFound + "&ReId=1");
            admin.Get("/Super/ListContent.aspx?Act=recommend&Id=" + shown + "&ReId=0");

            string home = _site.FreshHome();
            Assert.Contains("<a href=\"/show-" + found + ".aspx\">显示的搜索文章</a>", home);
            // The regex cuts the home page down to the recommended block, from its heading to the
            // first </ul>. The same link in another list can't satisfy the check.
            Assert.Contains("<a href=\"/show-" + shown + ".aspx\">显示的文章</a>",
                Regex.Match(home, "<h2>推荐文章</h2>[\\s\\S]*?</ul>").Value);
            Assert.DoesNotContain("隐藏的", home);
            string list = _browser.Get("/list-" + classId + ".aspx");
            Assert.Contains("<a href=\"/show-" + shown + ".aspx\">显示的文章</a> <span>", list);
            Assert.Contains("<a href=\"/show-" + shown + ".aspx\">显示的文章</a></li>", list);
            Assert.DoesNotContain("隐藏的文章", list);
            string search = _browser.Get("/so.aspx?key=" + System.Uri.EscapeDataString("搜索文章"));
            Assert.Contains("<a href=\"/show-" + found + ".aspx\">显示的搜索文章</a>", search);
            Assert.DoesNotContain("隐藏的搜索文章", search);
        }

        [Fact]
        public void UnknownPageShowsThe404Template()
        {
            // Browser.Get calls EnsureSuccessStatusCode, so the 404 template must come back with a
            // success status or the test fails before the assertion.
            Assert.Contains("<h2>404 页面不存在</h2>", _browser.Get("/no-such-page.aspx"));
        }

        [Fact]
        public void HitCounterCountsOncePerVisitor()
        {
            // The article starts with 4 hits, so the first request raises the count to 5.
            int id = DataTests.AddArticle(60, "点击文章", "", 4);
            Assert.Equal("5", _browser.Get("/Ajax.aspx?Act=getHits&Id=" + id));
            // A repeat request from the same Browser, with the same cookies, returns 5 again
            // without counting.
            Assert.Equal("5", _browser.Get("/Ajax.aspx?Act=getHits&Id=" + id));
            // A new Browser starts with an empty cookie jar, so it counts as a new visitor and the
            // count goes to 6.
            Assert.Equal("6", new Browser(_site.Url).Get("/Ajax.aspx?Act=getHits&Id=" + id));
            // The count is stored as well as returned: the model read through the BLL shows 6.
            Assert.Equal(6, new Solsabex_Content().GetModel(id).Hits);
            // A non-numeric or missing id yields "0" rather than an error.
            Assert.Equal("0", _browser.Get("/Ajax.aspx?Act=getHits&Id=x"));
            Assert.Equal("0", _browser.Get("/Ajax.aspx"));
        }

        [Fact]
        public void FeedbackIsStoredWithTheRightCaptchaOnly()
        {
            // The helper page comes first; after it, the test expects "abcd" to be accepted as the
            // captcha for this browser.
            _browser.Get("/SetCode.aspx");
            Dictionary<string, string> form = new Dictionary<string, string>
            {
                { "Act", "Server" }, { "Subject", "公开留言" }, { "Customer", "张三" }, { "Company", "公司" }, { "Address", "地址" },
                { "Zip", "100000" }, { "Phone", "1" }, { "Mobile", "2" }, { "Fax", "3" }, { "Content", "留言内容" }, { "imgCode", "wxyz" }
            };
            // A wrong code is refused, and nothing is stored under the subject.
            Assert.Equal("codeerr", _browser.Post("/Ajax.aspx", new FormUrlEncodedContent(form)));
            Assert.Equal(0, new Solsabex_Feedback().GetCount("公开留言"));
            form["imgCode"] = "abcd";
            Assert.Equal("ok", _browser.Post("/Ajax.aspx", new FormUrlEncodedContent(form)));
            // Posting the same code a second time is refused, so one captcha is good for one
            // submission only.
            Assert.Equal("codeerr", _browser.Post("/Ajax.aspx", new FormUrlEncodedContent(form)));
            // Looking up by subject must give exactly one row, since Single throws otherwise. Its
            // ID then loads the full model.
            Model.Solsabex_Feedback stored = new Solsabex_Feedback().GetModel((int)new Solsabex_Feedback().GetList("公开留言", 8, 0).Cast<System.Data.DataRowView>().Single()["ID"]);
            Assert.Equal("张三", stored.Customer);
            Assert.Equal("留言内容", stored.Content);
        }

        [Fact]
        public void CaptchaImageIsAGif()
        {
            // A bare HttpClient is used because Browser reads the body as text, and this check
            // needs the raw bytes.
            HttpResponseMessage response = new HttpClient().GetAsync(_site.Url + "/CodeImages.aspx").Result;
            Assert.Equal("image/gif", response.Content.Headers.ContentType.MediaType.ToLower());
            // GIF files start with the ASCII signature GIF87a or GIF89a, so the first four bytes
            // must read GIF8.
            Assert.StartsWith("GIF8", System.Text.Encoding.ASCII.GetString(response.Content.ReadAsByteArrayAsync().Result, 0, 4));
        }

        /// <summary>
        /// The template tags the pages rest on, through the home and category page templates (restored afterwards).
        /// </summary>
        [Fact]
        public void TemplateTags()
        {
            string classId = DataTests.AddClass("标签栏目");
            // The child category is created under classId; the class tag below lists both of them.
            string child = DataTests.AddClass("标签子栏目", classId);
            int plain = DataTests.AddArticle(int.Parse(child), "普通文章");
            int recommended = DataTests.AddArticle(int.Parse(child), "推荐文章");
            new Solsabex_Content().IsRecommend(recommended, 1);
            string path = System.IO.Path.Combine(_site.SiteRoot, "Template/index.html");
            // Both templates are read and written as gb2312, so the original text can be written
            // back the same way.
            System.Text.Encoding gb2312 = System.Text.Encoding.GetEncoding("gb2312");
            string original = System.IO.File.ReadAllText(path, gb2312);
            // Each bracketed line tests one tag, so its output is easy to find. For example, the
            // content of plain is <p>普通文章</p>; nohtml strips it to 普通文章 and num="2" cuts it to 普通.
            // The last line is a loop with pagesize="1" followed by the page tag.
            System.IO.File.WriteAllText(path, string.Join("\n",
                "[<%if pagetitle=\"首页\"%>home<%/if%>][<%if pagetitle=\"分类\"%>list<%/if%>]",
                "[<%loop class=\"" + child + "\" top=\"1\"%><%ID%>:<%title%><%/loop%>]",
                "[<%loop class=\"" + child + "\" recommend=\"1\" top=\"5\"%><%title%><%/loop%>]",
                "[<%loop id=\"" + plain + "\" top=\"1\"%><%content nohtml=\"true\" num=\"2\"%><%/loop%>]",
                "[<%class class=\"" + classId + "," + child + "\"%><%ClassName%>,<%/class%>]",
                "[<%copyright%>][<%js /a/b%>][<%css /c/d%>]",
                "[<%loop id=\"" + plain + "\"%><%title%><%/loop%>]",
                "[<%loop class=\"" + child + "\" pagesize=\"1\"%><%title%><%/loop%>]<%page%>"), gb2312);
            string listPath = System.IO.Path.Combine(_site.SiteRoot, "Template/list.html");
            string listOriginal = System.IO.File.ReadAllText(listPath, gb2312);
            // The list template tests nav with a URL prefix, and a paged, cached loop whose class
            // and cache name come from the {classid} placeholder.
            System.IO.File.WriteAllText(listPath, "[<%nav url=\"/list-\"%>][<%loop class=\"{classid}\" pagesize=\"1\" cachename=\"paged_{classid}\" cachetime=\"30\"%><%title%><%/loop%>]<%page%>", gb2312);
            Browser admin = _site.Admin();
            // The site caches templates. Pressing tempcache on the cache centre drops that cache,
            // so the rewritten files are read.
            admin.Get("/Super/Center.aspx");
            admin.Submit("tempcache");
            try
            {
                // The child's newest article is the recommended one, so top="1" and the first page
                // of pagesize="1" both show it.
                string page = _site.FreshHome();
                // On the home page only the 首页 branch of the if tag renders.
                Assert.Contains("[home][]", page);
                Assert.Contains("[" + recommended + ":推荐文章]", page);
                Assert.Contains("[推荐文章]", page);
                Assert.Contains("[普通]", page);
                Assert.Contains("[标签栏目,标签子栏目,]", page);
                Assert.Contains("[Solsabex][<script Language=\"JavaScript\" type=\"text/JavaScript\" src=\"/a/b.js\"></script>][<link href=\"/c/d.css\" rel=\"stylesheet\" type=\"text/css\" />]", page);
                Assert.Contains("[普通文章]", page);
                // The page tag writes its script block right after the paged loop. \r is removed
                // so the check holds with either line ending.
                Assert.Contains("[推荐文章]\n<script language=JavaScript>", page.Replace("\r", ""));
                Assert.Contains("_$doPage.page =1;", page);

                page = _browser.Get("/list-" + child + ".aspx");
                // nav renders the chain of category links from parent to child.
                Assert.Contains(">标签栏目</a><a href=/list-" + child + ".aspx>标签子栏目</a>][推荐文章]", page);
                page = _browser.Get("/list-" + child + ".aspx?page=2");
                Assert.Contains("][普通文章]", page);
                Assert.Contains("_$doPage.page =2;", page);
            }
            finally
            {
                // After restoring the files, the template cache is dropped and the home page
                // rebuilt, so later tests see the real templates and not cached test output.
                System.IO.File.WriteAllText(path, original, gb2312);
                System.IO.File.WriteAllText(listPath, listOriginal, gb2312);
                admin.Submit("tempcache");
                _site.FreshHome();
            }
        }
    }
}
