using System;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Managers;

namespace Alsaren.vCloud.Common.Client.Shared.Common.Interfaces
{
    /// <summary>
    /// 插件基本定义
    /// </summary>
    internal interface IClientPlugin
    {
        /// <summary>
        /// 系统保留（1：保留；0：动态更新）
        /// </summary>
        bool Reserved { get; }

        /// <summary>
        /// 是否可用
        /// </summary>
        bool Active { get; set; }

        /// <summary>
        /// 插件类型
        /// </summary>
        PluginType Type { get; }

        /// <summary>
        /// 界面元素
        /// </summary>
        ViewModel ViewModel { get; }

        /// <summary>
        /// 销毁资源
        /// </summary>
        void Dispose();
    }
}
