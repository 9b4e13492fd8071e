/*
 * Validators for page input, built on invariant-culture int parsing and one regex.
 */
using System.Globalization;
using System.Text.RegularExpressions;

namespace Solsabex.Common
{
    /// <summary>
    /// 页面数据校验
    /// </summary>
    public class PageValidate
    {
        /// <summary>
        /// 是否为非负整数(只含数字)
        /// </summary>
        public static bool IsInt(string text)
        {
            int value;
            // NumberStyles.None rejects signs, spaces and group separators, so "123" passes while
            // "-1" and " 1" fail. Values above Int32.MaxValue also fail.
            return int.TryParse(text, NumberStyles.None, CultureInfo.InvariantCulture, out value);
        }

        /// <summary>
        /// 是否为整数(可带正负号)
        /// </summary>
        public static bool IsInteger(string text)
        {
            int value;
            // Only a leading + or - is allowed; "2147483648" fails because it overflows int.
            return int.TryParse(text, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out value);
        }

        /// <summary>
        /// 是否只由英文字母和数字组成
        /// </summary>
        public static bool IsWordAndNum(string text)
        {
            // Null or empty text fails, because + needs at least one character.
            return text != null && Regex.IsMatch(text, "^[A-Za-z0-9]+$");
        }
    }
}
