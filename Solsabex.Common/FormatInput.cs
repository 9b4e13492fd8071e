/*
 * String helpers for form input and page output: stripping tags, HTML and URL coding, truncation,
 * removing SQL separators and comment markers, MD5 hex digests, repetition and time-based file
 * names. Every method is static and keeps no state, so they can be called in any order.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;

namespace Solsabex.Common
{
    /// <summary>
    /// 输入输出字符串处理
    /// </summary>
    public class FormatInput
    {
        /// <summary>
        /// 去除HTML标签
        /// </summary>
        public static string ClearHtml(string text)
        {
            if (string.IsNullOrEmpty(text)) return "";
            // The pattern drops everything from each '<' to the next '>', so "a<b>c</b>" becomes
            // "ac". A lone '<' with no closing '>' is kept.
            return Regex.Replace(text, "<[^>]*>", "");
        }

        /// <summary>
        /// HTML编码
        /// </summary>
        public static string HtmlEncode(string text)
        {
            return HttpUtility.HtmlEncode(text);
        }

        /// <summary>
        /// HTML解码
        /// </summary>
        public static string HtmlDecode(string text)
        {
            return HttpUtility.HtmlDecode(text);
        }

        /// <summary>
        /// URL解码
        /// </summary>
        public static string URLDecode(string text)
        {
            return HttpUtility.UrlDecode(text);
        }

        /// <summary>
        /// 截取指定长度的字符串
        /// </summary>
        public static string GetSubString(string text, int length)
        {
            // A null text comes back as null, and length counts UTF-16 chars; for example "abcdef"
            // with length 3 gives "abc".
            if (text == null || text.Length <= length) return text;
            return text.Substring(0, length);
        }

        /// <summary>
        /// 去除SQL语句分隔符与注释符，null仍为null
        /// </summary>
        public static string NoSql(string text)
        {
            if (text == null) return null;
            // Each Replace removes every occurrence of its marker, so "a;--b" becomes "ab". The
            // result is then trimmed of surrounding whitespace.
            return text.Replace(";", "").Replace("--", "").Replace("/*", "").Replace("*/", "").Trim();
        }

        /// <summary>
        /// MD5加密：is16为true时取16位，否则为32位(小写)
        /// </summary>
        public static string MD5(string text, bool is16)
        {
            byte[] hash = System.Security.Cryptography.MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(text));
            StringBuilder sb = new StringBuilder();
            foreach (byte b in hash) sb.Append(b.ToString("x2"));
            // The 32-character lowercase hex digest is built two characters per byte. The
            // 16-character form is characters 8 through 23, that is, the middle 8 bytes of the
            // hash.
            return is16 ? sb.ToString().Substring(8, 16) : sb.ToString();
        }

        /// <summary>
        /// 重复字符串
        /// </summary>
        public static string StringOfChar(int count, string text)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < count; i++) sb.Append(text);
            return sb.ToString();
        }

        /// <summary>
        /// 以时间和随机数生成文件名
        /// </summary>
        public static string GetRamCode()
        {
            // 17 digits of local time down to milliseconds, followed by a 4-digit number from 1000
            // to 9999, giving 21 digits in all.
            return DateTime.Now.ToString("yyyyMMddHHmmssfff") + new Random().Next(1000, 10000);
        }
    }
}
