/*
 * Drives the admin sign-in, sign-out, the framed admin shell and the account pages through a
 * Browser against the shared site. Results are checked in the returned HTML and directly through
 * the Solsabex_Admin business object. Every test in the "Site" collection shares one SiteFixture
 * and so one database, which is why each test uses its own account names (listone, added1,
 * editme1). SignIn either starts a fresh browser with a newly set code or reuses a given one, so a
 * test can watch how one code behaves over several attempts.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Solsabex.BLL;
using Solsabex.Common;
using Xunit;

namespace Solsabex.Tests
{
    /// <summary>
    /// Signing in and out, the admin frames and the administrator accounts, over HTTP.
    /// </summary>
    [Collection("Site")]
    public class AdminAccountTests
    {
        private readonly SiteFixture _site;

        public AdminAccountTests(SiteFixture site)
        {
            _site = site;
        }

        /// <summary>
        /// Returns the HTML that the ImageLogin postback answers with. With no browser given, a new
        /// one first loads /SetCode.aspx so its session holds a code. A passed-in browser keeps its
        /// existing code. Each call loads Login.aspx before pressing ImageLogin.
        /// </summary>
        private string SignIn(string name, string password, string code, Browser browser = null)
        {
            if (browser == null)
            {
                browser = new Browser(_site.Url);
                browser.Get("/SetCode.aspx");
            }
            browser.Get("/Super/Login.aspx");
            return browser.Submit("ImageLogin", new Dictionary<string, string> { { "adminname", name }, { "adminpassword", password }, { "code", code } });
        }

        /// <summary>
        /// Writes the account straight through the BLL and skips AddUser.aspx. The stored AdminPass
        /// is FormatInput.MD5(password, false), not the plain text.
        /// </summary>
        private static void AddAccount(string name, string password)
        {
            new Solsabex_Admin().Add(new Model.Solsabex_Admin { AdminName = name, AdminPass = FormatInput.MD5(password, false) });
        }

        [Fact]
        public void SignInAndItsRefusals()
        {
            // The test requires a sign-in through the fixture to land on the admin index page.
            Assert.EndsWith("/Super/index.aspx", _site.Admin().Address.AbsolutePath);
            // On a fresh browser a wrong code is refused before the name or password is looked at.
            Assert.Contains("验证码不正确！", SignIn("admin", "admin888", "zzzz"));
            // With the code accepted, an unknown name gets its own message, so name checks come
            // after the code check.
            Assert.Contains("用户名不正确！", SignIn("nobody", "admin888", "abcd"));
            Browser browser = new Browser(_site.Url);
            browser.Get("/SetCode.aspx");
            // One browser keeps one code. Here the first attempt passes the code check and fails
            // on the password.
            Assert.Contains("密码不正确！", SignIn("admin", "wrong", "abcd", browser));
            // The repeated code is now refused even with the right password, so a code serves a
            // single attempt.
            Assert.Contains("验证码不正确！", SignIn("admin", "admin888", "abcd", browser));
        }

        [Fact]
        public void SignOutEndsTheSession()
        {
            Browser admin = _site.Admin();
            // Signing out sends the browser to the public home page, which shows the
            // latest-articles block.
            admin.Get("/Super/LoginOut.aspx");
            Assert.Equal("/index.aspx", admin.Address.AbsolutePath);
            Assert.Contains("最新文章", admin.Page);
            // Once the session is ended, an admin page redirects back to Login.aspx.
            admin.Get("/Super/ListUser.aspx");
            Assert.Equal("/Super/Login.aspx", admin.Address.AbsolutePath);
            // The session name reads back empty after sign-out.
            Assert.Equal("", admin.Get("/Super/GetSessionData.aspx"));
        }

        [Fact]
        public void FramesShowTheSignedInName()
        {
            Browser anonymous = new Browser(_site.Url);
            // Each frame page must turn an anonymous visitor away to Login.aspx.
            foreach (string frame in new[] { "Index", "TopFrame", "SwitchFrame", "MainFrame" })
            {
                anonymous.Get("/Super/" + frame + ".aspx");
                Assert.Equal("/Super/Login.aspx", anonymous.Address.AbsolutePath);
            }
            Browser admin = _site.Admin();
            string index = admin.Get("/Super/Index.aspx");
            Assert.Contains("src=\"TopFrame.aspx\"", index);
            Assert.Contains("src=\"SwitchFrame.aspx\"", index);
            Assert.Contains("src=\"MainFrame.aspx\"", index);
            // admin.Page on the next line still holds this TopFrame response, so both checks apply
            // to the top frame.
            Assert.Contains("GetSessionData.aspx", admin.Get("/Super/TopFrame.aspx"));
            Assert.Contains("href=\"LoginOut.aspx\" target=\"_top\"", admin.Page);
            Assert.Contains("href=\"ListContent.aspx\" target=\"main\"", admin.Get("/Super/SwitchFrame.aspx"));
            Assert.Contains("欢迎", admin.Get("/Super/MainFrame.aspx"));
            // GetSessionData.aspx returns the signed-in name as plain text.
            Assert.Equal("admin", admin.Get("/Super/GetSessionData.aspx"));
        }

        [Fact]
        public void ListSearchAndDeleteAccounts()
        {
            AddAccount("listone", "secret1");
            AddAccount("listtwo", "secret1");
            Browser admin = _site.Admin();
            // The key "list" matches both new names, so both rows are listed.
            string page = admin.Get("/Super/ListUser.aspx?Key=list");
            Assert.Contains("listone", page);
            Assert.Contains("listtwo", page);
            page = admin.Submit("Button_Search", new Dictionary<string, string> { { "Key", "listone" } });
            Assert.Contains("listone", page);
            Assert.DoesNotContain("listtwo", page);

            // ctl00 is the first repeater row. After the search that left only listone, it is
            // listone's delete link.
            admin.Submit("ctl00$lbtDelete");
            Assert.False(new Solsabex_Admin().Exists("listone"));
            // Filtering down to listtwo makes it row ctl00, so ticking CheckBox1 of ctl00 selects
            // it for btnDel.
            admin.Get("/Super/ListUser.aspx?Key=listtwo");
            admin.Submit("btnDel", new Dictionary<string, string> { { "Repeater_ListUser$ctl00$CheckBox1", "on" } });
            Assert.False(new Solsabex_Admin().Exists("listtwo"));

            admin.Get("/Super/ListUser.aspx?Key=admin");
            // The account that is signed in cannot be deleted, either singly here or in bulk
            // below, where the refusal is counted in the message.
            Assert.Contains("你不能删除，因为此帐号正在使用中！", admin.Submit("ctl00$lbtDelete"));
            admin.Get("/Super/ListUser.aspx?Key=admin");
            Assert.Contains("有1个不能删除帐号", admin.Submit("btnDel", new Dictionary<string, string> { { "Repeater_ListUser$ctl00$CheckBox1", "on" } }));
            Assert.True(new Solsabex_Admin().Exists("admin"));
        }

        [Fact]
        public void AddAccountAndItsChecks()
        {
            Browser admin = _site.Admin();
            admin.Get("/Super/AddUser.aspx");
            Assert.Contains("添加成功", admin.Submit("Submit", new Dictionary<string, string> { { "AdminName", "added1" }, { "AdminPass", "secret1" }, { "SureAdminPass", "secret1" } }));
            Assert.True(new Solsabex_Admin().Exists("added1"));
            Assert.Contains("该帐户已经存在", admin.Submit("Submit", new Dictionary<string, string> { { "AdminName", "added1" }, { "AdminPass", "secret1" }, { "SureAdminPass", "secret1" } }));
            // A name with a space is refused as not made of digits or letters.
            Assert.Contains("帐户名是由数字或英文组成的!", admin.Submit("Submit", new Dictionary<string, string> { { "AdminName", "bad name" }, { "AdminPass", "secret1" }, { "SureAdminPass", "secret1" } }));
            Assert.Contains("密码和确认码不一致！", admin.Submit("Submit", new Dictionary<string, string> { { "AdminName", "added2" }, { "AdminPass", "secret1" }, { "SureAdminPass", "secret2" } }));
            // A password mismatch creates no account.
            Assert.False(new Solsabex_Admin().Exists("added2"));
            // The account added through the page can sign in with its password.
            Assert.EndsWith("/Super/index.aspx", _site.Admin("added1", "secret1").Address.AbsolutePath);
        }

        [Fact]
        public void ChangePassword()
        {
            AddAccount("editme1", "oldpass1");
            Browser admin = _site.Admin();
            admin.Get("/Super/ListUser.aspx?Key=editme1");
            // Takes the EditUser link from the listed row and HTML-decodes it, since the href
            // comes back entity-escaped.
            string edit = System.Net.WebUtility.HtmlDecode(Regex.Match(admin.Page, "href=\"(EditUser.aspx\\?EditId=[^\"]+)\"").Groups[1].Value);
            // The same EditId query on ListUser.aspx also fills the form with the account name.
            Assert.Contains("value=\"editme1\"", admin.Get("/Super/ListUser.aspx" + edit.Substring(edit.IndexOf('?'))));
            Assert.Contains("value=\"editme1\"", admin.Get("/Super/" + edit));
            // Both Submits act on the edit page loaded just above. The first, with a mismatch,
            // changes nothing.
            Assert.Contains("密码和确认码不一致！", admin.Submit("Submit", new Dictionary<string, string> { { "AdminPass", "newpass1" }, { "SureAdminPass", "newpass2" } }));
            Assert.Contains("修改成功!", admin.Submit("Submit", new Dictionary<string, string> { { "AdminPass", "newpass1" }, { "SureAdminPass", "newpass1" } }));
            // After the change the old password is refused and the new one signs in.
            Assert.Contains("密码不正确！", SignIn("editme1", "oldpass1", "abcd"));
            Assert.EndsWith("/Super/index.aspx", _site.Admin("editme1", "newpass1").Address.AbsolutePath);
        }
    }
}
