/*
 * Reads appSettings values from the site configuration, either as raw strings or as integers.
 */
using System.Configuration;

namespace Solsabex.Common
{
    /// <summary>
    /// 读取站点配置(appSettings)
    /// </summary>
    public class ConfigHelper
    {
        /// <summary>
        /// 取得配置字符串，没有则为null
        /// </summary>
        public static string GetConfigString(string key)
        {
            return ConfigurationManager.AppSettings[key];
        }

        /// <summary>
        /// 取得配置数值，没有或无效则为0
        /// </summary>
        public static int GetConfigInt(string key)
        {
            int value = 0;
            // TryParse leaves value at 0 when it fails, so a missing key (null) and text such as
            // "abc" both give 0.
            int.TryParse(GetConfigString(key), out value);
            return value;
        }
    }
}
