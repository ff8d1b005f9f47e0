/*
 * Pairs a remote app's id, default name and default tips with its per-language data for binding.
 */
using System;
using Alsaren.IUS.Common.Client;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AssignTerminal
{
    /// <summary>
    /// For binary serialization to succeed, the base class and the LanguageData type must also be
    /// serializable.
    /// </summary>
    [Serializable]
    public class RemotePackageLanguage : BindableBase
    {
        /// <summary>
        /// 应用ID
        /// </summary>
        public string AppId { get; set; }
        /// <summary>
        /// 默认应用名
        /// </summary>
        public string DefaultName { get; set; }
        /// <summary>
        /// 默认标签提示
        /// </summary>
        public string DefaultTips { get; set; }
        /// <summary>
        /// 多语言数据
        /// </summary>
        public RemotePackageLanguageDefinition.RemoteAppLanguageData LanguageData { get; set; }
    }
}
