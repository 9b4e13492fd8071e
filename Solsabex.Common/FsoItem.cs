using System;

namespace Solsabex.Common
{
    /// <summary>
    /// 文件或文件夹项
    /// </summary>
    public class FsoItem
    {
        /// <summary>
        /// 名称
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// 是否文件夹
        /// </summary>
        public bool IsFolder { get; set; }
        /// <summary>
        /// 最后修改时间
        /// </summary>
        public DateTime LastWriteDate { get; set; }
        /// <summary>
        /// 相对站点根目录的路径，以反斜杠分隔，如 \Template\index.html
        /// </summary>
        public string FullName { get; set; }
    }
}
