/*
 * Starts one copy of the web site for the whole test run and provides an HTTP client that can fill
 * in and post back forms like a browser. SiteFixture finds the solution folder, copies the web
 * project without its .db files to a temp folder, points DataDirectory at that copy's App_Data,
 * picks a free loopback port, runs start.sh and polls until the site answers. Browser keeps
 * cookies, the last page and its address. Fields and Submit rebuild that page's form, which Admin
 * and FreshHome use to sign in and press cache-centre buttons. Parallel test runs are turned off
 * for the assembly because all tests share this one site.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Solsabex.Tests
{
    /// <summary>
    /// Ties the "Site" collection name used by the test classes to a single shared SiteFixture.
    /// </summary>
    [CollectionDefinition("Site")]
    public class SiteCollection : ICollectionFixture<SiteFixture>
    {
    }

    /// <summary>
    /// A copy of the site root with a fresh database, started with the README's start script on a free
    /// loopback port; the tests' BLL calls reach the same database through DataDirectory.
    /// </summary>
    public class SiteFixture : IDisposable
    {
        /// <summary>
        /// The folder holding Solsabex.sln; start.sh runs from here.
        /// </summary>
        public readonly string Root;
        /// <summary>
        /// The temporary copy the site runs from; tests rewrite its template files.
        /// </summary>
        public readonly string SiteRoot;
        public readonly string Url;
        private readonly int _port;

        public SiteFixture()
        {
            // Walks up from the test binaries until it reaches the folder that holds Solsabex.sln.
            Root = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(Root, "Solsabex.sln"))) Root = Path.GetDirectoryName(Root.TrimEnd('/'));
            // A GUID-named folder keeps separate runs from colliding.
            SiteRoot = Path.Combine(Path.GetTempPath(), "solsabex-" + Guid.NewGuid().ToString("N"));
            Copy(Path.Combine(Root, "Solsabex.Web"), SiteRoot);
            // The captcha helper page comes from the test output, not the web project. Admin and
            // the feedback test fetch it before they submit a code.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "site/SetCode.aspx"), Path.Combine(SiteRoot, "SetCode.aspx"));
            // This is set before any database access, so DataDirectory paths resolve to the copy's
            // App_Data.
            AppDomain.CurrentDomain.SetData("DataDirectory", Path.Combine(SiteRoot, "App_Data"));
            // Mono's HttpRuntime, once started in this process, hides App.config's appSettings: read the
            // connection string first
            Assert.NotNull(Solsabex.DBUtility.OleDbHelper.Conn);
            // Binding to port 0 makes the OS pick a free port. The listener is stopped at once so
            // the site can bind that port.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            _port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            Url = "http://127.0.0.1:" + _port;
            // start.sh is given the port and the site folder, and must exit with 0.
            Assert.Equal(0, Bash("start.sh " + _port + " " + SiteRoot));
            Browser browser = new Browser(Url);
            // Polls the 404 page once a second. The exception filter stops catching once i reaches
            // 120, so after that many failed tries the exception propagates and the fixture fails.
            for (int i = 0; ; i++)
            {
                try
                {
                    browser.Get("/404.aspx");
                    break;
                }
                catch (Exception) when (i < 120)
                {
                    Thread.Sleep(1000);
                }
            }
        }

        public void Dispose()
        {
            // Stops the site started on this port, then deletes the copy together with its
            // database.
            Bash("start.sh stop " + _port);
            Directory.Delete(SiteRoot, true);
        }

        private int Bash(string args)
        {
            // Runs bash with the arguments as its command line from the solution folder, and
            // blocks until it exits.
            using (Process p = Process.Start(new ProcessStartInfo("bash", args) { WorkingDirectory = Root, UseShellExecute = false }))
            {
                p.WaitForExit();
                return p.ExitCode;
            }
        }

        /// <summary>
        /// A recursive copy that leaves out files ending in .db at every level.
        /// </summary>
        private static void Copy(string from, string to)
        {
            Directory.CreateDirectory(to);
            foreach (string file in Directory.GetFiles(from).Where(f => !f.EndsWith(".db")))
                File.Copy(file, Path.Combine(to, Path.GetFileName(file)));
            foreach (string dir in Directory.GetDirectories(from))
                Copy(dir, Path.Combine(to, Path.GetFileName(dir)));
        }

        /// <summary>
        /// A browser signed in as admin (the captcha through the helper page).
        /// </summary>
        public Browser Admin(string name = "admin", string password = "admin888")
        {
            // Each call builds a new Browser, so every admin session has its own cookies.
            Browser browser = new Browser(Url);
            browser.Get("/SetCode.aspx");
            browser.Get("/Super/Login.aspx");
            // Submits the login form through the ImageLogin image button, using the code the
            // helper page made valid.
            browser.Submit("ImageLogin", new Dictionary<string, string> { { "adminname", name }, { "adminpassword", password }, { "code", "abcd" } });
            return browser;
        }

        /// <summary>
        /// Clears the cached home page through the cache centre, as an administrator does.
        /// </summary>
        public string FreshHome()
        {
            // Signs in anew and presses ClearIndex on the cache centre. The home page is then
            // fetched by a fresh anonymous Browser, so no admin cookie affects it.
            Browser admin = Admin();
            admin.Get("/Super/Center.aspx");
            admin.Submit("ClearIndex");
            return new Browser(Url).Get("/");
        }
    }

    /// <summary>
    /// An HTTP client with cookies that fills in and posts back the last page's form.
    /// </summary>
    public class Browser
    {
        private readonly HttpClient _client;
        /// <summary>
        /// The last response's body and final address. Fields and Submit work on these, so they
        /// need an earlier Get or Post.
        /// </summary>
        public string Page;
        public Uri Address;

        public Browser(string url)
        {
            _client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() }) { BaseAddress = new Uri(url), Timeout = TimeSpan.FromMinutes(2) };
        }

        public string Get(string path)
        {
            return Read(_client.GetAsync(path).Result);
        }

        public string Post(string path, HttpContent content)
        {
            return Read(_client.PostAsync(path, content).Result);
        }

        private string Read(HttpResponseMessage response)
        {
            // An error status throws here, so a test fails at the request rather than on a missing
            // fragment.
            response.EnsureSuccessStatusCode();
            // The final request URI, after any redirects, becomes the address that Submit resolves
            // the form action against.
            Address = response.RequestMessage.RequestUri;
            Page = response.Content.ReadAsStringAsync().Result;
            return Page;
        }

        /// <summary>
        /// The form's fields as a browser posts them: inputs with values, checked boxes, selected options.
        /// </summary>
        public Dictionary<string, string> Fields()
        {
            Dictionary<string, string> fields = new Dictionary<string, string>();
            // Only named inputs count. Submit, image and file inputs are skipped, because a
            // browser posts only the control that was pressed. An unchecked checkbox is left out,
            // and a checked one with no value posts "on".
            foreach (Match m in Regex.Matches(Page, "<input [^>]*>"))
            {
                string name = Attr(m.Value, "name"), type = Attr(m.Value, "type");
                if (name == null || type == "submit" || type == "image" || type == "file") continue;
                if (type == "checkbox" && !m.Value.Contains("checked")) continue;
                fields[name] = WebUtility.HtmlDecode(Attr(m.Value, "value") ?? (type == "checkbox" ? "on" : ""));
            }
            // A select posts the option marked selected="selected", or its first option when none
            // is marked.
            foreach (Match m in Regex.Matches(Page, "<select [^>]*name=\"([^\"]+)\"[^>]*>([\\s\\S]*?)</select>"))
            {
                Match option = Regex.Match(m.Groups[2].Value, "<option [^>]*selected=\"selected\"[^>]*>");
                if (!option.Success) option = Regex.Match(m.Groups[2].Value, "<option [^>]*>");
                fields[m.Groups[1].Value] = WebUtility.HtmlDecode(Attr(option.Value, "value") ?? "");
            }
            // Leading line breaks are trimmed, like the newline an HTML parser drops right after
            // <textarea>.
            foreach (Match m in Regex.Matches(Page, "<textarea [^>]*name=\"([^\"]+)\"[^>]*>([\\s\\S]*?)</textarea>"))
                fields[m.Groups[1].Value] = WebUtility.HtmlDecode(m.Groups[2].Value.TrimStart('\r', '\n'));
            return fields;
        }

        /// <summary>
        /// Posts the form back through a control: a button by name, an image button, or a link button
        /// (by the end of its postback target, e.g. "ctl01$lbtDelete").
        /// </summary>
        public string Submit(string control, Dictionary<string, string> values = null, MultipartFormDataContent files = null)
        {
            Dictionary<string, string> fields = Fields();
            // Quotes in the __doPostBack call may be HTML-encoded as &#39; or plain. Whichever
            // group matched holds the full event target.
            Match link = Regex.Match(Page, @"__doPostBack\(&#39;([^&]*" + Regex.Escape(control) + @")&#39;|__doPostBack\('([^']*" + Regex.Escape(control) + @")'");
            if (link.Success)
                fields["__EVENTTARGET"] = link.Groups[1].Success ? link.Groups[1].Value : link.Groups[2].Value;
            else if (Regex.IsMatch(Page, "type=\"image\"[^>]*name=\"" + control + "\"|name=\"" + control + "\"[^>]*type=\"image\""))
                fields[control + ".x"] = fields[control + ".y"] = "1";
            else
                fields[control] = WebUtility.HtmlDecode(Attr(Regex.Match(Page, "<input [^>]*name=\"" + control + "\"[^>]*>").Value, "value"));
            // Caller values override the form's fields. A null value removes the field so it isn't
            // posted.
            if (values != null)
                foreach (KeyValuePair<string, string> v in values)
                    if (v.Value == null) fields.Remove(v.Key); else fields[v.Key] = v.Value;
            // Only the first <form> tag is read, and its action is resolved against the page's own
            // address.
            string action = WebUtility.HtmlDecode(Attr(Regex.Match(Page, "<form [^>]*>").Value, "action"));
            string path = new Uri(Address, action).PathAndQuery;
            // Without files the form is URL-encoded. With files, each field is added as a string
            // part to the caller's multipart content.
            if (files == null) return Post(path, new FormUrlEncodedContent(fields));
            foreach (KeyValuePair<string, string> f in fields) files.Add(new StringContent(f.Value), f.Key);
            return Post(path, files);
        }

        private static string Attr(string tag, string name)
        {
            // Needs whitespace before the attribute name and double quotes around the value.
            // Single-quoted or unquoted attributes give null.
            Match m = Regex.Match(tag, "\\s" + name + "=\"([^\"]*)\"");
            return m.Success ? m.Groups[1].Value : null;
        }
    }
}
