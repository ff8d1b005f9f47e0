/*
 * Contract for a disposable feature that receives an account id and a ClientLeaf through
 * Initialize.
 */
using System;

using Alsaren.IUS.Common.Network.Leaf;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    /// <remarks>
    /// 功能特征对象；
    /// 这种设计会引起一些反模式？如把功能的创建/初始化与调用分离，把功能分散到相应的业务组件中？
    /// 主页中要绑定哪些功能，通过加载配置文件；
    /// </remarks>
    public interface IFeature : IDisposable
    {
        void Initialize(string accountId, ClientLeaf clientLeaf);
    }
}
