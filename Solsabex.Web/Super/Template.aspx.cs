/*
 * Admin browser and text editor for files under a configured template or CSS folder. Every request
 * maps the chosen root into _rootFolder. On a first load the page then does one of three things:
 * points Fso at a subfolder, opens an editable text file in editbox, or redirects to any other
 * file. loadtemp writes the listing for whichever folder Fso points at. Saving happens on postback
 * in edittemp_Click, which re-reads fileurl from the query string and repeats the root and
 * extension checks before writing. Files are read and written as gb2312.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Solsabex.Common;

namespace Solsabex.Web.Super
{
    public class Template : System.Web.UI.Page
    {
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected HtmlGenericControl man_zone;
        protected HtmlTextArea editbox;
        protected Button edittemp;

        private string _lastLevelPath;
        private string _editFilePath;
        private string _css;
        private string _rootFolder;

        public string lastLevelPath
        {
            get { return this._lastLevelPath; }
            set { this._lastLevelPath = value; }
        }
        public string editFilePath
        {
            get { return this._editFilePath; }
            set { this._editFilePath = value; }
        }
        public string css
        {
            get { return this._css; }
            set { this._css = value; }
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            ClientJs.CheckLoginRoot(this);    

            string rootPath = "";
            // css keeps the encoded query value so it can be pasted back into every link. The
            // value root selects the CssPath setting, and any other value, including a missing
            // one, selects TemplatePath.
            css = Server.UrlEncode(Request.QueryString["Css"]);//只用于链接地址
            if (css != "root")
            {
                rootPath = ConfigHelper.GetConfigString("TemplatePath");
            }
            else
            {
                rootPath = ConfigHelper.GetConfigString("CssPath");
            }          
            // This is set on every request, postbacks included, because edittemp_Click needs it
            // for IsInsideRoot.
            _rootFolder = HttpContext.Current.Server.MapPath(rootPath);
            if (!IsPostBack)
            {
                editbox.Visible = false;
                man_zone.Visible = true;
                edittemp.Visible = false;           
                Fso.SetRootPath(HttpContext.Current.Server.MapPath(rootPath));              
                string path = Request.QueryString["fileurl"];

                
                if (Request.QueryString["folder"] == "True")
                {
                    // A path whose only backslash is the leading one is at the top level, so the
                    // listing stays at the root.
                    if (path.LastIndexOf("\\") != 0)   //判断当前目录是否为最上一级目录
                    {                       
                        string folderPath = HttpContext.Current.Server.MapPath(path.Replace("\\", "/"));
                        if (IsInsideRoot(folderPath))
                        {
                            Fso.SetRootPath(folderPath);                      
                            // lastLevelPath is the parent of the opened folder. For \a\b the last
                            // backslash is at index 2, so Substring(1, 1) gives a and
                            // lastLevelPath becomes \a.
                            lastLevelPath = "\\" + path.Substring(1, path.LastIndexOf("\\") - 1);                       
                        }
                    }
                }
                else
                {
                    if (path != null)
                    {
                        string extension = System.IO.Path.GetExtension(path);
                        // Extension matching is case-sensitive, so .HTML falls through to the
                        // redirect branch.
                        if (extension == ".html" || extension == ".htm" || extension == ".css" || extension == ".js" || extension == ".xml" || extension == ".txt")
                        {
                            string mappedPath = HttpContext.Current.Server.MapPath(path.Replace("\\", "/"));
                            // A mapped path outside the root leaves the page in list mode without
                            // an error.
                            if (IsInsideRoot(mappedPath))
                            {
                                editFilePath = mappedPath;
                                man_zone.Visible = false;
                                editbox.Visible = true;
                                edittemp.Visible = true;
                                editbox.Value = Fso.ReadFile(editFilePath, Encoding.GetEncoding("gb2312"));
                            }
                        }
                        else
                        {
                            // Files that are not editable are not opened here. The browser is sent
                            // to the path itself.
                            Response.Redirect(path);
                        }
                    }

                }
            }
        }

        /// <summary>
        /// 判断路径是否位于模板根目录之内
        /// </summary>
        private bool IsInsideRoot(string fullPath)
        {
            // Trailing separators are trimmed and one separator is appended before the prefix
            // test. With root C:\t, a target C:\t2\x.html is rejected while C:\t\x.html passes,
            // and the root itself also matches. The comparison ignores case.
            string root = System.IO.Path.GetFullPath(_rootFolder).TrimEnd('\\', '/');
            string target = System.IO.Path.GetFullPath(fullPath);
            return target.Equals(root, StringComparison.OrdinalIgnoreCase)
                || target.StartsWith(root + System.IO.Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// 判断文件是否为可编辑类型
        /// </summary>
        private bool IsEditableFile(string fullPath)
        {
            // This uses the same extension list as Page_Load and loadtemp, compared
            // case-sensitively.
            string ext = System.IO.Path.GetExtension(fullPath);
            return ext == ".html" || ext == ".htm" || ext == ".css" || ext == ".js" || ext == ".xml" || ext == ".txt";
        }

        /// <summary>
        /// 返回一个小图片地址
        /// </summary>
        protected string getico(string ext)
        {
            string ico = "";
            // This takes a file name rather than a bare extension and lowercases what GetExtension
            // returns. png shares the gif icon, jpeg shares the jpg icon, and anything unlisted
            // gets file.gif.
            switch (System.IO.Path.GetExtension(ext).ToLower())
            {
                case ".jpg":
                    ico = "<img src=images/jpg.gif />";
                    break;
                case ".jpeg":
                    ico = "<img src=images/jpg.gif />";
                    break;
                case ".gif":
                    ico = "<img src=images/gif.gif />";
                    break;
                case ".png":
                    ico = "<img src=images/gif.gif />";
                    break;
                case ".html":
                    ico = "<img src=images/html.gif />";
                    break;
                case ".htm":
                    ico = "<img src=images/html.gif />";
                    break;
                case ".js":
                    ico = "<img src=images/js.gif />";
                    break;
                case ".css":
                    ico = "<img src=images/css.gif />";
                    break;
                default:
                    ico = "<img border=0 src=images/file.gif />";
                    break;
            }

            return ico;
        }

        /// <summary>
        /// 列表文件夹</summary>
        protected void loadtemp()
        {

            // Lists whichever folder Fso currently points at, which Page_Load sets on the first
            // load.
            List<FsoItem> files = Fso.GetItems(Fso.GetRootPath());
            Response.Write("\n<table width=99% border=0 align=center  cellpadding=3 cellspacing=1>\n");
            Response.Write("<tr style=font-size:14px;font-weight:bold;>\n");
            Response.Write("<td width=70%>目录</td><td width=20% align=center>最后修改</td><td width=10% align=center>操作</td>\n");
            Response.Write("</tr>");

            //判断当前级别目录是否为最上级目录
            if (lastLevelPath != null && lastLevelPath.LastIndexOf("\\") != 0)
            {
                Response.Write("<tr align=left> <td  colspan=5><a  href=?Css=" + css+"&folder=True&fileurl=" + lastLevelPath + "><img border=0 src=images/last.gif /><b>上一级目录</b></a></td></tr>\n");
            }
            else
            {
                Response.Write("<tr align=left> <td  colspan=5 width=70%><b>模板根目录</b></td></tr>\n");
            }

            string ico = "";
            string target = "";
            string extension = "";
            string lastModifyHtml = "";
            foreach (FsoItem fi in files)
            {
                // This is reset for each item so a file row never reuses the previous row's action
                // link.
                lastModifyHtml = "";   
                if (fi.IsFolder)
                {
                    ico = "<img src=images/folder.gif />";
                    target = "";
                    // fi.IsFolder renders as True or False in the link, which matches the folder
                    // test in Page_Load.
                    lastModifyHtml = "<a href=?Css=" + css + "&folder=" + fi.IsFolder + "&fileurl=" + fi.FullName + "><b>目录</b></a></td>\n";
                }
                else
                {
                    ico = getico(fi.Name);
                    extension = System.IO.Path.GetExtension(fi.Name);
                    // Files outside the editable list link straight to their path in a new window.
                    // Editable ones link back to this page to open the editor.
                    if (extension != ".html" && extension != ".htm" && extension != ".css" && extension != ".js" && extension != ".xml" &&extension!=".txt")
                    {
                        target = "target=_blank";
                        lastModifyHtml = "<a href=" + fi.FullName + " " + target + "><font color=blue>浏览</font></a>";
                    }
                    else
                    {
                        target = "";
                        lastModifyHtml = "<a href=?Css="+css+"&folder=" + fi.IsFolder + "&fileurl=" + fi.FullName + " " + target + "><font color=red>修改</font></a>";
                    }

                }
                Response.Write("<tr>\n");
                Response.Write("<td width=70%>"+ ico + "<a href=?Css="+css+"&folder=" + fi.IsFolder + "&fileurl=" + fi.FullName + " " + target+">" + fi.Name + "</a></td>\n");
                Response.Write("<td width=20%>" + fi.LastWriteDate + "</td>\n");
                Response.Write("<td width=10% align=center>" + lastModifyHtml + "</td>\n");
                Response.Write("</tr>\n");
            }

            Response.Write("</table>\n");
        }
        protected void edittemp_Click(object sender, EventArgs e)
        {
            // fileurl still comes from the query string on postback, so the path is mapped and
            // checked again here rather than taken from the first load.
            string fileurl = Request.QueryString["fileurl"];
            try
            {
               string filePath = HttpContext.Current.Server.MapPath(fileurl.Replace("\\", "/"));
               // Both the root check and the editable-type check must pass before the editbox text
               // overwrites the file.
               if (!IsInsideRoot(filePath) || !IsEditableFile(filePath))
               {
                   ClientJs.Show(this, "文件路径无效");
                   return;
               }
               Fso.WriteFile(filePath, editbox.Value, true, Encoding.GetEncoding("gb2312"));             
                // On success the user returns to the listing for the same root.
                ClientJs.ShowAndRedirect(this,"保存成功","Template.Aspx?Css="+css);
            }
            catch (Exception ex)
            {
                ClientJs.Show(this, ex.Message);
            }
        }
    }
}
