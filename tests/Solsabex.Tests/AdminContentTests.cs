/*
 * Works the admin pages for categories, articles and custom tags by pressing their buttons through
 * a Browser. Each change is then confirmed by reading the database through the BLL and, where it
 * shows publicly, by fetching the public page. Category finds one category row by name, Row turns
 * visible text into the repeater prefix that postback names need, and Upload builds the multipart
 * body for the FileUpload1 control. Set-up data often comes from DataTests.AddClass and AddArticle
 * rather than the pages. Tags appends a marker to Template/index.html and puts the file back in a
 * finally block, so later tests see the original home page.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text.RegularExpressions;
using Solsabex.BLL;
using Xunit;

namespace Solsabex.Tests
{
    /// <summary>
    /// Categories, articles and custom tags in the admin area, over HTTP.
    /// </summary>
    [Collection("Site")]
    public class AdminContentTests
    {
        private readonly SiteFixture _site;

        public AdminContentTests(SiteFixture site)
        {
            _site = site;
        }

        private static DataRow Category(string name)
        {
            // Builds the filter by joining the name into the SQL text. SingleOrDefault gives null
            // when no row matches and throws when two do, so each category name in these tests is
            // distinct.
            return new Solsabex_Class().GetList("ClassName='" + name + "'").Tables[0].Rows.Cast<DataRow>().SingleOrDefault();
        }

        /// <summary>
        /// The repeater row (ctlNN) that shows the given text.
        /// </summary>
        private static string Row(string page, string text)
        {
            // The lazy pattern takes each <tr> up to its first </tr>, and First throws if no row
            // holds the text. The second match pulls the id between dollar signs:
            // "rptMenuList$ctl03$btnedit" gives "ctl03". It gives an empty string when the row has
            // no such name.
            string row = Regex.Matches(page, "<tr>[\\s\\S]*?</tr>").Cast<Match>().First(m => m.Value.Contains(text)).Value;
            return Regex.Match(row, @"\$(ctl\d+)\$").Groups[1].Value;
        }

        private static MultipartFormDataContent Upload(byte[] file, string name, string type)
        {
            // The content type is sent as given and is not derived from the bytes, which lets the
            // Articles test send a text file labelled image/gif.
            MultipartFormDataContent upload = new MultipartFormDataContent();
            ByteArrayContent content = new ByteArrayContent(file);
            content.Headers.ContentType = new MediaTypeHeaderValue(type);
            upload.Add(content, "FileUpload1", name);
            return upload;
        }

        [Fact]
        public void Categories()
        {
            Browser admin = _site.Admin();
            admin.Get("/Super/ListClass.aspx");
            // DdlMenu "0" makes a top-level category.
            admin.Submit("btnAdd", new Dictionary<string, string> { { "txtClassName", "后台顶级" }, { "DdlMenu", "0" } });
            DataRow top = Category("后台顶级");
            string topId = top["ClassId"].ToString();
            // A top category's ClassList is its own id and a comma. The child's list on the next
            // lines is the parent's list with the child's id appended, e.g. "12,13,", and its
            // depth ClassSd is 2.
            Assert.Equal(topId + ",", top["ClassList"]);
            admin.Submit("btnAdd", new Dictionary<string, string> { { "txtClassName", "后台子级" }, { "DdlMenu", topId } });
            DataRow child = Category("后台子级");
            string childId = child["ClassId"].ToString();
            Assert.Equal(topId + "," + childId + ",", child["ClassList"]);
            Assert.Equal(2, child["ClassSd"]);
            Assert.Contains("后台子级</a>", new Browser(_site.Url).Get("/list-" + childId + ".aspx"));

            // Row must be read from admin.Page each time, because the ctlNN prefix depends on the
            // current list order.
            admin.Submit(Row(admin.Page, "后台子级") + "$btnedit");
            Assert.Contains("value=\"后台子级\"", admin.Page);
            // Moving the category to parent "0" rewrites ClassPre to "0" and ClassSd to 1.
            admin.Submit("btnEdit", new Dictionary<string, string> { { "txtClassName", "后台改名" }, { "DdlMenu", "0" } });
            Assert.Contains("栏目保存成功!", admin.Page);
            child = Category("后台改名");
            Assert.Equal("0", child["ClassPre"]);
            Assert.Equal(1, child["ClassSd"]);

            // btnshow flips ClassShow, from 1 to 0 and back, stored as a byte.
            admin.Submit(Row(admin.Page, "后台改名") + "$btnshow");
            Assert.Equal((byte)1, Category("后台改名")["ClassShow"]);
            admin.Submit(Row(admin.Page, "后台改名") + "$btnshow");
            Assert.Equal((byte)0, Category("后台改名")["ClassShow"]);

            // A category holding an article cannot be deleted.
            DataTests.AddArticle(int.Parse(childId), "栏目里的文章");
            admin.Submit(Row(admin.Page, "后台改名") + "$btndelete");
            Assert.Contains("该类下面有内容", admin.Page);
            // The renamed child is now top-level, so a new child is added to keep the top category
            // non-empty. Its delete is then refused for having subcategories.
            DataTests.AddClass("后台孙级", topId);
            admin.Get("/Super/ListClass.aspx");
            admin.Submit(Row(admin.Page, "后台顶级") + "$btndelete");
            Assert.Contains("该类下面有子类", admin.Page);
            // Only a category with no articles and no children is actually deleted.
            string emptyId = DataTests.AddClass("后台空栏目");
            admin.Get("/Super/ListClass.aspx");
            admin.Submit(Row(admin.Page, "后台空栏目") + "$btndelete");
            Assert.Null(Category("后台空栏目"));

            string row = Row(admin.Page, "后台改名");
            // BtnSave posts the order, list template and content template fields of one row, keyed
            // by that row's prefix. Order 9 comes back as a short.
            admin.Submit("BtnSave", new Dictionary<string, string> { { "rptMenuList$" + row + "$txtOrder", "9" }, { "rptMenuList$" + row + "$txtType", "so" }, { "rptMenuList$" + row + "$contenttemp", "index" } });
            Assert.Contains("所有设定的栏目顺序/自定义模板都已保存成功!", admin.Page);
            child = Category("后台改名");
            Assert.Equal((short)9, child["ClassOrder"]);
            Assert.Equal("so", child["ClassTemp"]);
            Assert.Equal("index", child["ContentTemp"]);
            // Rows not edited in the form keep the default list template.
            Assert.Equal("list", Category("后台顶级")["ClassTemp"]);
            // _header.html must not be offered as a template choice.
            Assert.DoesNotContain(">_header.html<", admin.Page);
        }

        [Fact]
        public void Articles()
        {
            string classId = DataTests.AddClass("后台文章栏目");
            Browser admin = _site.Admin();
            admin.Get("/Super/Content.aspx");
            // picture.gif is read from the site folder copied beside the test binaries.
            MultipartFormDataContent upload = Upload(File.ReadAllBytes(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "site/picture.gif")), "picture.gif", "image/gif");
            admin.Submit("AddContent", new Dictionary<string, string>
            {
                { "MainTitle", "后台文章" }, { "DdlMenu", classId }, { "Keyword", "后台" }, { "FckContent", "<p>后台<b>正文</b></p>" }, { "Author", "编辑" }, { "PostTime", "2026-12-10" }
            }, upload);
            // A successful add redirects to the article list.
            Assert.Equal("/Super/ListContent.aspx", admin.Address.AbsolutePath);
            Model.Solsabex_Content added = new Solsabex_Content().GetModelList("select * from Solsabex_Content where Title='后台文章'").Single();
            int id = added.ID.Value;
            Assert.Equal(int.Parse(classId), added.ClassId);
            Assert.Equal((byte)1, added.IsShow);
            Assert.True(File.Exists(Path.Combine(_site.SiteRoot, "UpLoad/image", added.BigPic)));
            // The thumbnail goes to UpLoad/image/_s with an s_ prefix and measures 160 by 118.
            // Disposing the Image releases the file handle.
            using (System.Drawing.Image thumbnail = System.Drawing.Image.FromFile(Path.Combine(_site.SiteRoot, "UpLoad/image/_s", "s_" + added.BigPic)))
                Assert.Equal(new System.Drawing.Size(160, 118), thumbnail.Size);
            // The public page shows the body as real markup, not escaped.
            Assert.Contains("<div class=\"content\"><p>后台<b>正文</b></p></div>", new Browser(_site.Url).Get("/show-" + id + ".aspx"));

            admin.Get("/Super/Content.aspx?id=" + id + "&Key=&ClassId=" + classId + "&Page=1");
            // The edit form shows the stored body HTML-encoded inside the textarea.
            Assert.Contains("&lt;p&gt;后台&lt;b&gt;正文&lt;/b&gt;&lt;/p&gt;</textarea>", admin.Page);
            // IsShow is given as null, and the saved article ends up hidden (IsShow 0).
            admin.Submit("EditContent", new Dictionary<string, string> { { "MainTitle", "后台文章改" }, { "IsShow", null } });
            // The path is compared ignoring case.
            Assert.Equal("/Super/ListContent.aspx", admin.Address.AbsolutePath, true);
            Model.Solsabex_Content edited = new Solsabex_Content().GetModel(id);
            Assert.Equal("后台文章改", edited.Title);
            Assert.Equal((byte)0, edited.IsShow);
            // The body is stored HTML-encoded; decoding it gives back the submitted markup.
            Assert.Equal("<p>后台<b>正文</b></p>", System.Net.WebUtility.HtmlDecode(edited.Content));

            admin.Get("/Super/Content.aspx?id=" + id + "&Key=&ClassId=" + classId + "&Page=1");
            // A text file labelled image/gif must not be saved, so no .txt file appears in the
            // upload folder.
            admin.Submit("EditContent", null, Upload(System.Text.Encoding.ASCII.GetBytes("notes"), "notes.txt", "image/gif"));
            Assert.Empty(Directory.GetFiles(Path.Combine(_site.SiteRoot, "UpLoad/image"), "*.txt"));
            MemoryStream jpeg = new MemoryStream();
            // A real 320 by 236 JPEG, twice the thumbnail size in each dimension, replaces the big
            // picture and gets its own s_ thumbnail.
            using (System.Drawing.Bitmap photo = new System.Drawing.Bitmap(320, 236)) photo.Save(jpeg, System.Drawing.Imaging.ImageFormat.Jpeg);
            admin.Get("/Super/Content.aspx?id=" + id + "&Key=&ClassId=" + classId + "&Page=1");
            admin.Submit("EditContent", null, Upload(jpeg.ToArray(), "photo.jpg", "image/jpeg"));
            string bigPic = new Solsabex_Content().GetModel(id).BigPic;
            Assert.EndsWith(".jpg", bigPic);
            Assert.True(File.Exists(Path.Combine(_site.SiteRoot, "UpLoad/image/_s", "s_" + bigPic)));

            DataTests.AddArticle(int.Parse(classId), "后台别的文章");
            string page = admin.Get("/Super/ListContent.aspx?ClassId=" + classId);
            Assert.Contains("后台文章改", page);
            Assert.Contains("后台别的文章", page);
            Assert.Contains("后台文章栏目", page);
            page = admin.Submit("Button_Search", new Dictionary<string, string> { { "Key", "文章改" } });
            Assert.Contains("后台文章改", page);
            Assert.DoesNotContain("后台别的文章", page);

            // ReId carries the current flag and the page writes the opposite. ReId=0 sets IsShow
            // and IsRecommend to 1, and ReId=1 below sets IsRecommend back to 0.
            admin.Get("/Super/ListContent.aspx?Act=show&Id=" + id + "&ReId=0");
            admin.Get("/Super/ListContent.aspx?Act=recommend&Id=" + id + "&ReId=0");
            edited = new Solsabex_Content().GetModel(id);
            Assert.Equal((byte)1, edited.IsShow);
            Assert.Equal((byte)1, edited.IsRecommend);
            admin.Get("/Super/ListContent.aspx?Act=recommend&Id=" + id + "&ReId=1");
            Assert.Equal((byte)0, new Solsabex_Content().GetModel(id).IsRecommend);

            admin.Get("/Super/ListContent.aspx?Key=" + System.Uri.EscapeDataString("文章改"));
            // After the search, row ctl00 is the edited article. lbtView opens it in Content.aspx,
            // and lbtDelete removes it.
            admin.Submit("ctl00$lbtView");
            Assert.Equal("/Super/Content.aspx", admin.Address.AbsolutePath);
            admin.Get("/Super/ListContent.aspx?Key=" + System.Uri.EscapeDataString("文章改"));
            admin.Submit("ctl00$lbtDelete");
            Assert.False(new Solsabex_Content().Exists(id));
            admin.Get("/Super/ListContent.aspx?ClassId=" + classId);
            // Ticking row ctl00 deletes the one article left in the category, leaving a count of
            // 0.
            admin.Submit("btnDel", new Dictionary<string, string> { { "Repeater_Content$ctl00$CheckBox1", "on" } });
            Assert.Equal(0, new Solsabex_Content().GetCount(" where classid=" + classId));
        }

        [Fact]
        public void Tags()
        {
            Browser admin = _site.Admin();
            admin.Get("/Super/Tag.aspx");
            admin.Submit("bnadd", new Dictionary<string, string> { { "TagName", "admintag" }, { "TagAsName", "后台标签" }, { "TagContent", "<em>标签内容</em>" } });
            Assert.True(new Solsabex_Tag().Exists("admintag"));
            admin.Get("/Super/Tag.aspx");
            // A second tag with the same name is refused.
            Assert.Contains("该标签已经存在!", admin.Submit("bnadd", new Dictionary<string, string> { { "TagName", "admintag" }, { "TagAsName", "再来" } }));

            string path = Path.Combine(_site.SiteRoot, "Template/index.html");
            // The template files are read and written as gb2312, so the appended marker keeps the
            // file's encoding.
            System.Text.Encoding gb2312 = System.Text.Encoding.GetEncoding("gb2312");
            string original = File.ReadAllText(path, gb2312);
            File.AppendAllText(path, "[<%admintag%>]", gb2312);
            try
            {
                // FreshHome returns the home page with its cache cleared, and the marker is
                // replaced by the tag content.
                Assert.Contains("[<em>标签内容</em>]", _site.FreshHome());
                string page = admin.Get("/Super/ListTag.aspx");
                Assert.Contains("后台标签", page);
                page = admin.Submit("Button_Search", new Dictionary<string, string> { { "Key", "admintag" } });
                Assert.Contains("后台标签", page);
                // The search keeps only the matching tag, so other tags such as 版权信息 drop out.
                Assert.DoesNotContain("版权信息", page);

                // Takes the edit link and HTML-decodes it. Its query works on both ListTag.aspx
                // and Tag.aspx.
                string edit = System.Net.WebUtility.HtmlDecode(Regex.Match(page, "href=\"(Tag.aspx\\?id=[^\"]+)\"").Groups[1].Value);
                Assert.Contains("&lt;em&gt;标签内容&lt;/em&gt;</textarea>", admin.Get("/Super/ListTag.aspx" + edit.Substring(edit.IndexOf('?'))));
                Assert.Contains("&lt;em&gt;标签内容&lt;/em&gt;</textarea>", admin.Get("/Super/" + edit));
                admin.Submit("bnedit", new Dictionary<string, string> { { "TagContent", "新的内容" } });
                // Edited tag content shows on the next fresh home page.
                Assert.Contains("[新的内容]", _site.FreshHome());

                admin.Get("/Super/ListTag.aspx?Key=admintag");
                admin.Submit("ctl00$lbtDelete");
                Assert.False(new Solsabex_Tag().Exists("admintag"));
                new Solsabex_Tag().Add(new Model.Solsabex_Tag { Tag = "admintag2", Title = "t", Content = "c" });
                admin.Get("/Super/ListTag.aspx?Key=admintag2");
                admin.Submit("btnDel", new Dictionary<string, string> { { "Repeater_ListTag$ctl00$CheckBox1", "on" } });
                Assert.False(new Solsabex_Tag().Exists("admintag2"));
            }
            finally
            {
                // Restores the template and clears the home cache, even if an assertion above
                // failed.
                File.WriteAllText(path, original, gb2312);
                _site.FreshHome();
            }
        }
    }
}
