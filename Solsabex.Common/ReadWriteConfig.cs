/*
 * Returns a site setting read through ConfigHelper.GetConfigString, and gives an empty string when
 * the setting is missing.
 */
namespace Solsabex.Common
{
    /// <summary>
    /// 读取站点配置中的列表值(逗号分隔)
    /// </summary>
    public class ReadWriteConfig
    {
        /// <summary>
        /// 取得配置值，没有则为空字符串
        /// </summary>
        public string GetListValue(string key)
        {
            return ConfigHelper.GetConfigString(key) ?? "";
        }
    }
}
