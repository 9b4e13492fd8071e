/*
 * Tests the admin feedback list, the cache centre and the template editor through a Browser,
 * against the database and the template files the site reads. Feedback enters as a visitor would,
 * by posting to Ajax.aspx. The cache tests first warm a page, then change data or a template
 * behind it, and show that the public page stays stale until the matching Center.aspx button is
 * pressed. The template test restores list.html and clears its cache in a finally block, so other
 * tests in the shared "Site" collection see the original.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using Solsabex.BLL;
using Xunit;

namespace Solsabex.Tests
{
    /// <summary>
    /// The feedback list, the cache centre and the template editor, over HTTP.
    /// </summary>
    [Collection("Site")]
    public class AdminToolsTests
    {
        private readonly SiteFixture _site;

        public AdminToolsTests(SiteFixture site)
        {
            _site = site;
        }

        /// <summary>
        /// Sends one feedback entry as a new visitor whose session was given a code by
        /// /SetCode.aspx. It expects Ajax.aspx to answer exactly "ok". The message body is the
        /// customer name followed by a fixed suffix, so each entry is searchable by customer.
        /// </summary>
        private void SendFeedback(string subject, string customer)
        {
            Browser visitor = new Browser(_site.Url);
            visitor.Get("/SetCode.aspx");
            Assert.Equal("ok", visitor.Post("/Ajax.aspx", new FormUrlEncodedContent(new Dictionary<string, string>
            {
                { "Act", "Server" }, { "Subject", subject }, { "Customer", customer }, { "Company", "某公司" }, { "Address", "某地" },
                { "Zip", "200000" }, { "Phone", "021" }, { "Mobile", "139" }, { "Fax", "022" }, { "Content", customer + "的说明" }, { "imgCode", "ABCD" }
            })));
        }

        [Fact]
        public void FeedbackList()
        {
            SendFeedback("后台留言", "留言客户甲");
            SendFeedback("后台留言", "留言客户乙");
            Browser admin = _site.Admin();
            string page = admin.Get("/Super/ListFeedBack.aspx?Key=" + Uri.EscapeDataString("后台留言"));
            // The list joins the fields in this fixed layout, including the double spaces between
            // parts.
            Assert.Contains("申请类型：后台留言<br>客户：留言客户甲  公司：某公司  地址：某地<br>申请说明：留言客户甲的说明<br>传真：022  手机：139  电话：021  邮编：200000", page);
            Assert.Contains("留言客户乙", page);
            page = admin.Submit("Button_Search", new Dictionary<string, string> { { "Key", "留言客户甲" } });
            Assert.Contains("留言客户甲的说明", page);
            Assert.DoesNotContain("留言客户乙", page);

            // After the search only the first customer's entry is listed, so row ctl00 is that
            // one. GetCount takes a search term, not a where clause.
            admin.Submit("ctl00$lbtDelete");
            Assert.Equal(0, new Solsabex_Feedback().GetCount("留言客户甲"));
            admin.Get("/Super/ListFeedBack.aspx?Key=" + Uri.EscapeDataString("后台留言"));
            admin.Submit("btnDel", new Dictionary<string, string> { { "Repeater_Feed$ctl00$CheckBox1", "on" } });
            Assert.Equal(0, new Solsabex_Feedback().GetCount("后台留言"));
        }

        [Fact]
        public void CacheCentreClearsTheHomePageAndCategoryListCaches()
        {
            string classId = DataTests.AddClass("缓存栏目");
            DataTests.AddArticle(int.Parse(classId), "缓存前的文章");
            // Warms the home page cache, and the visitor below warms this category's list cache,
            // both before the second article exists.
            _site.FreshHome();
            Browser visitor = new Browser(_site.Url);
            visitor.Get("/list-" + classId + ".aspx");
            int id = DataTests.AddArticle(int.Parse(classId), "缓存后的文章");
            string sideLoop = "/show-" + id + ".aspx\">缓存后的文章</a></li>";
            // Both cached pages still leave out the article added after they were cached.
            Assert.DoesNotContain("缓存后的文章", visitor.Get("/"));
            Assert.DoesNotContain(sideLoop, visitor.Get("/list-" + classId + ".aspx"));

            Browser admin = _site.Admin();
            admin.Get("/Super/Center.aspx");
            // ClearIndex reports index_cache as cleared, and the home page then shows the new
            // article.
            Assert.Contains("<span id=\"index\">index_cache</span>", admin.Submit("ClearIndex"));
            Assert.Contains("/show-" + id + ".aspx\">缓存后的文章", visitor.Get("/"));
            // classnode reports each list_<id> cache it cleared, separated by a red bar, and the
            // list page's side loop then shows the new article.
            Assert.Contains("list_" + classId + " <font color=red>|</font>", admin.Submit("classnode"));
            Assert.Contains(sideLoop, visitor.Get("/list-" + classId + ".aspx"));
        }

        [Fact]
        public void TemplateEditorSavesAndTheSiteShowsItOnceTheCacheIsCleared()
        {
            string classId = DataTests.AddClass("模板栏目");
            Browser visitor = new Browser(_site.Url);
            // Caches the list page built from the unedited template.
            visitor.Get("/list-" + classId + ".aspx");
            Encoding gb2312 = Encoding.GetEncoding("gb2312");
            string path = Path.Combine(_site.SiteRoot, "Template/list.html");
            string original = File.ReadAllText(path, gb2312);

            Browser admin = _site.Admin();
            string page = admin.Get("/Super/Template.aspx");
            // The editor lists files with backslash paths relative to the site root.
            Assert.Contains("fileurl=\\Template\\list.html >list.html</a>", page);
            Assert.Contains("fileurl=\\css\\style.css", admin.Get("/Super/Template.aspx?Css=root"));
            // A space in the Css folder name is re-encoded as a plus sign in the file links.
            Assert.Contains("?Css=my+css&folder=False&fileurl=\\Template\\list.html", admin.Get("/Super/Template.aspx?Css=my%20css"));
            page = admin.Get("/Super/Template.aspx?Css=&folder=False&fileurl=\\Template\\list.html");
            // The editor shows the template's tags HTML-encoded.
            Assert.Contains(System.Net.WebUtility.HtmlEncode("<%nav url=\"/list-\""), page);
            string edited = original.Replace("<h3>本栏最新</h3>", "<h3>编辑后的模板</h3>");
            try
            {
                // Saving writes the text back unchanged, compared in gb2312.
                Assert.Contains("保存成功", admin.Submit("edittemp", new Dictionary<string, string> { { "editbox", edited } }));
                Assert.Equal(edited, File.ReadAllText(path, gb2312));
                // The public page still serves the cached template until tempcache clears
                // list_tempcache.
                Assert.DoesNotContain("编辑后的模板", visitor.Get("/list-" + classId + ".aspx"));
                admin.Get("/Super/Center.aspx");
                Assert.Contains("list_tempcache", admin.Submit("tempcache"));
                Assert.Contains("编辑后的模板", visitor.Get("/list-" + classId + ".aspx"));
            }
            finally
            {
                // Restores list.html and clears the template cache again, even when an assertion
                // failed.
                File.WriteAllText(path, original, gb2312);
                admin.Get("/Super/Center.aspx");
                admin.Submit("tempcache");
            }
        }
    }
}
