/*
 * Runs the data jobs of the admin, category, article, feedback and tag tables straight through
 * their BLL classes, with no HTTP involved. Each test adds its own rows, reads them back in
 * several ways, changes them and deletes them, so they can share the site database. AddArticle and
 * AddClass are public helpers that the admin page tests also use to set up data. Rows added here
 * use names or class numbers not used elsewhere, which keeps counts such as GetCount(" where
 * classid=3001") exact.
 */
using System;
using System.Data;
using System.Linq;
using System.Web.UI.WebControls;
using Solsabex.BLL;
using Xunit;

namespace Solsabex.Tests
{
    /// <summary>
    /// The data jobs of the five tables, through the BLL, OleDbHelper and the OLE DB stand-in.
    /// </summary>
    [Collection("Site")]
    public class DataTests
    {
        public DataTests(SiteFixture site)
        {
        }

        /// <summary>
        /// Adds a visible article whose body is the title wrapped in an HTML-encoded paragraph, the
        /// way the pages store bodies. It returns the highest ID in the table, which is the new row
        /// as long as no other insert happens in between.
        /// </summary>
        public static int AddArticle(int classId, string title, string keyword = "", int hits = 0)
        {
            new Solsabex_Content().Add(new Model.Solsabex_Content
            {
                ClassId = classId, Title = title, Keyword = keyword, Description = "", SubTitle = "", Author = "tester",
                Introduction = "", Content = "&lt;p&gt;" + title + "&lt;/p&gt;", BigPic = "", RedirectUrl = "", Hits = hits, IsShow = 1,
                PostTime = new DateTime(2026, 12, 1)
            });
            return (int)new Solsabex_Content().GetList("select top 1 ID from Solsabex_Content order by ID desc").Tables[0].Rows[0]["ID"];
        }

        /// <summary>
        /// The new id comes from GetMaxID, which the Categories test shows to be the current
        /// highest id plus one. ClassList appends the id to the parent's list: a parent with "5,"
        /// and new id 7 gives "5,7,". ClassSd is 1 for a top category and 2 for any parent,
        /// grandchildren included.
        /// </summary>
        public static string AddClass(string name, string parent = "0")
        {
            Solsabex_Class bll = new Solsabex_Class();
            string id = bll.GetMaxID("Id", "Solsabex_Class").ToString();
            string list = parent == "0" ? id + "," : bll.GetClassListByClassId(parent).Tables[0].Rows[0]["ClassList"] + id + ",";
            bll.Add(new Model.Solsabex_Class { ClassId = id, ClassName = name, ClassList = list, ClassPre = parent, ClassSd = parent == "0" ? 1 : 2 });
            return id;
        }

        [Fact]
        public void AdminAccounts()
        {
            Solsabex_Admin bll = new Solsabex_Admin();
            // The BLL stores AdminPass as given, so "p1" reads back unchanged.
            bll.Add(new Model.Solsabex_Admin { AdminName = "dataman", AdminPass = "p1" });
            Assert.True(bll.Exists("dataman"));
            DataRow row = bll.Exists("dataman", "").Tables[0].Rows[0];
            Assert.Equal("p1", row["AdminPass"]);
            int id = (int)row["ID"];
            // Update changes the password by ID. UpdateIp finds the row by AdminName and writes
            // the sign-in address and time.
            bll.Update(new Model.Solsabex_Admin { ID = id, AdminPass = "p2" });
            bll.UpdateIp(new Model.Solsabex_Admin { AdminName = "dataman", LoginIp = "127.0.0.1", LoginTime = new DateTime(2026, 12, 14) });
            DataRow changed = bll.GetList("select * from Solsabex_Admin where ID=" + id).Tables[0].Rows[0];
            Assert.Equal("p2", changed["AdminPass"]);
            Assert.Equal(new DateTime(2026, 12, 14), changed["LoginTime"]);
            Assert.Equal("dataman", bll.GetModel(id).AdminName);
            Assert.Equal(1, bll.GetCount(" where AdminName='dataman'"));
            // The paged list for one name reports one row in its data source.
            Assert.Equal(1, bll.GetList(" where AdminName='dataman'", 8, 0).DataSourceCount);
            bll.Delete(id);
            Assert.False(bll.Exists("dataman"));
            // GetModel returns null for a deleted ID.
            Assert.Null(bll.GetModel(id));
        }

        [Fact]
        public void Categories()
        {
            Solsabex_Class bll = new Solsabex_Class();
            string top = AddClass("数据顶级");
            string child = AddClass("数据子级", top);
            // GetMaxID is one past the child just added.
            Assert.Equal(int.Parse(child) + 1, bll.GetMaxID("Id", "Solsabex_Class"));
            Assert.True(bll.Exists(int.Parse(child)));
            Assert.Equal(top, bll.GetPreClassId(child));
            Assert.Equal(child, bll.GetPreFirst(1, " classpre='" + top + "'").Tables[0].Rows[0]["ClassId"]);
            DataRow row = bll.GetClassName(child).Tables[0].Rows[0];
            Assert.Equal("list", row["ClassTemp"]);
            Assert.Equal("show", row["ContentTemp"]);

            // IsShow takes the current flag and stores its opposite: passing 0 gives ClassShow 1,
            // and passing 1 gives 0.
            bll.IsShow(child, 0);
            Assert.Equal((byte)1, bll.GetClassListByClassId(child).Tables[0].Rows[0]["ClassShow"]);
            bll.IsShow(child, 1);
            Assert.Equal((byte)0, bll.GetClassListByClassId(child).Tables[0].Rows[0]["ClassShow"]);

            // ClassSave rewrites the category's name, list, parent and depth as given, here making
            // the child top-level.
            bll.ClassSave(new Model.Solsabex_Class { ClassId = child, ClassName = "改名", ClassList = child + ",", ClassPre = "0", ClassSd = 1 });
            bll.UpdateClassOrder(child, 7);
            bll.UpdateClassTemp(child, "so");
            bll.UpdateContentTemp(child, "index");
            row = bll.GetClassListById(int.Parse(child)).Tables[0].Rows[0];
            Assert.Equal("改名", row["ClassName"]);
            Assert.Equal("0", row["ClassPre"]);
            Assert.Equal("so", row["ClassTemp"]);
            Assert.Equal("index", row["ContentTemp"]);
            // ClassOrder reads back as a short.
            Assert.Equal((short)7, bll.GetList("ClassId='" + child + "'").Tables[0].Rows[0]["ClassOrder"]);

            bll.Delete(child);
            Assert.False(bll.Exists(int.Parse(child)));
        }

        [Fact]
        public void Articles()
        {
            Solsabex_Content bll = new Solsabex_Content();
            // ClassId 3001 is used as a bare number; no category row is made for it.
            int id = AddArticle(3001, "数据文章", "关键", 5);
            Assert.True(bll.Exists(id));
            Model.Solsabex_Content model = bll.GetModel(id);
            Assert.Equal(3001, model.ClassId);
            Assert.Equal("关键", model.Keyword);
            Assert.Equal(new DateTime(2026, 12, 1), model.PostTime);

            // UpdateHits stores the given count plus one, so 5 becomes 6.
            bll.UpdateHits(id, model.Hits);
            Assert.Equal(6, (int)bll.GetClassId(id).Tables[0].Rows[0]["Hits"]);
            // Unlike the category IsShow above, these article calls store the value passed: IsShow
            // 0 and IsRecommend 1.
            bll.IsShow(id, 0);
            bll.IsRecommend(id, 1);
            model = bll.GetModel(id);
            Assert.Equal((byte)0, model.IsShow);
            Assert.Equal((byte)1, model.IsRecommend);

            model.Title = "改过的文章";
            bll.Update(model);
            Assert.Equal("改过的文章", bll.GetModel(id).Title);

            AddArticle(3001, "数据文章二");
            Assert.Equal(2, bll.QueryClassId(3001).Tables[0].Rows.Count);
            Assert.Equal(2, bll.GetCount(" where classid=3001"));
            // With two articles and a page size of 1, the result has two pages, and this page
            // holds only the second article.
            PagedDataSource page = bll.GetList(" where classid=3001", 1, 1);
            Assert.Equal(2, page.PageCount);
            Assert.Equal("数据文章二", page.Cast<DataRowView>().Single()["Title"]);

            bll.Delete(id);
            Assert.False(bll.Exists(id));
        }

        [Fact]
        public void ArticleReadsThatNoPageCalls()
        {
            Solsabex_Content bll = new Solsabex_Content();
            int id = AddArticle(3002, "模型文章", "", 9);
            Model.Solsabex_Content listed = bll.GetModelList("select * from Solsabex_Content where classid=3002").Single();
            Assert.Equal(id, listed.ID);
            Assert.Equal(3002, listed.ClassId);
            Assert.Equal(9, listed.Hits);
            Assert.Equal(new DateTime(2026, 12, 1), listed.PostTime);

            Assert.Equal("模型文章", bll.GetModelByCache(id).Title);
            // An ID with no row gives null rather than throwing.
            Assert.Null(bll.GetModelByCache(id + 1000));
        }

        [Fact]
        public void Feedback()
        {
            Solsabex_Feedback bll = new Solsabex_Feedback();
            bll.Add(new Model.Solsabex_Feedback { Customer = "数据客户", Company = "c", Address = "a", Zip = "z", Phone = "p", Mobile = "m", Fax = "f", Subject = "数据申请", Content = "说明" });
            bll.Add(new Model.Solsabex_Feedback { Customer = "别人", Subject = "数据申请二" });
            // GetCount takes a search term. "数据申请" matches both subjects, since "数据申请二" contains
            // it, while "数据客户" matches one customer.
            Assert.Equal(2, bll.GetCount("数据申请"));
            Assert.Equal(1, bll.GetCount("数据客户"));
            // A lone quote counts no rows instead of breaking the query.
            Assert.Equal(0, bll.GetCount("'"));
            PagedDataSource page = bll.GetList("数据客户", 8, 0);
            int id = (int)page.Cast<DataRowView>().Single()["ID"];
            Model.Solsabex_Feedback model = bll.GetModel(id);
            Assert.Equal("说明", model.Content);
            Assert.Equal("f", model.Fax);
            bll.Delete(id);
            Assert.Null(bll.GetModel(id));
            Assert.Equal(1, bll.GetCount("数据申请"));
        }

        [Fact]
        public void Tags()
        {
            Solsabex_Tag bll = new Solsabex_Tag();
            bll.Add(new Model.Solsabex_Tag { Tag = "datatag", Title = "数据标签", Content = "<b>x</b>" });
            Assert.True(bll.Exists("datatag"));
            DataRow row = bll.GetList(" where Tag='datatag'").Tables[0].Rows[0];
            int id = (int)row["ID"];
            Assert.Equal("<b>x</b>", bll.GetModel(id).Content);
            // Update by ID can also rename the tag, so the old name no longer exists.
            bll.Update(new Model.Solsabex_Tag { ID = id, Tag = "datatag2", Title = "改", Content = "y" });
            Assert.False(bll.Exists("datatag"));
            Assert.Equal(1, bll.GetCount(" where Tag='datatag2'"));
            Assert.Equal("y", bll.GetList(" where Tag='datatag2'", 8, 0).Cast<DataRowView>().Single()["Content"]);
            bll.Delete(id);
            Assert.Equal(0, bll.GetCount(" where Tag='datatag2'"));
        }
    }
}
