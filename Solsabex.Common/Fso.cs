/*
 * File helpers for the site's file manager: reading and writing text files, and listing a folder's
 * subfolders and files as FsoItem records whose paths are relative to the application root. The
 * browsed folder is kept in a static field. SetRootPath and GetRootPath therefore share one value
 * across all requests and users in the application domain.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Web;

namespace Solsabex.Common
{
    /// <summary>
    /// 文件读写与目录浏览
    /// </summary>
    public class Fso
    {
        /// <summary>
        /// Null until SetRootPath is first called.
        /// </summary>
        private static string _rootPath;

        /// <summary>
        /// 读取文件(GB2312)，文件不存在则为空字符串
        /// </summary>
        public static string ReadFile(string path)
        {
            // Uses the GB2312 code page; pass an encoding to the other overload to read files
            // saved in a different encoding.
            return ReadFile(path, Encoding.GetEncoding("gb2312"));
        }

        /// <summary>
        /// 按指定编码读取文件，文件不存在则为空字符串
        /// </summary>
        public static string ReadFile(string path, Encoding encoding)
        {
            if (!File.Exists(path)) return "";
            return File.ReadAllText(path, encoding);
        }

        /// <summary>
        /// 写入文件：cover为true时覆盖原文件，否则追加
        /// </summary>
        public static void WriteFile(string path, string text, bool cover, Encoding encoding)
        {
            // WriteAllText and AppendAllText both create the file when it is missing, but the
            // folder must already exist.
            if (cover) File.WriteAllText(path, text, encoding);
            else File.AppendAllText(path, text, encoding);
        }

        /// <summary>
        /// 设置当前浏览的目录
        /// </summary>
        public static void SetRootPath(string path)
        {
            _rootPath = path;
        }

        /// <summary>
        /// 取得当前浏览的目录
        /// </summary>
        public static string GetRootPath()
        {
            return _rootPath;
        }

        /// <summary>
        /// 列出目录下的文件夹和文件
        /// </summary>
        public static List<FsoItem> GetItems(string path)
        {
            // Trailing separators are trimmed so that the relative paths built by SitePath keep a
            // leading backslash.
            string siteRoot = HttpRuntime.AppDomainAppPath.TrimEnd('\\', '/');
            List<FsoItem> items = new List<FsoItem>();
            DirectoryInfo dir = new DirectoryInfo(path);
            // Folders are added before files, and each group keeps the order the file system
            // returns.
            foreach (DirectoryInfo d in dir.GetDirectories())
            {
                items.Add(new FsoItem { Name = d.Name, IsFolder = true, LastWriteDate = d.LastWriteTime, FullName = SitePath(siteRoot, d.FullName) });
            }
            foreach (FileInfo f in dir.GetFiles())
            {
                items.Add(new FsoItem { Name = f.Name, IsFolder = false, LastWriteDate = f.LastWriteTime, FullName = SitePath(siteRoot, f.FullName) });
            }
            return items;
        }

        private static string SitePath(string siteRoot, string fullPath)
        {
            // Cuts the site-root prefix off the absolute path and turns any forward slashes into
            // backslashes; for example, root C:\site and C:\site\Template\index.html give
            // \Template\index.html. The path must lie under the site root.
            return fullPath.Substring(siteRoot.Length).Replace('/', '\\');
        }
    }
}
