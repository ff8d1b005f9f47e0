using Alsaren.IUS.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces
{
    /// <summary>
    /// 为可以分享的目标定义的基础接口,例如好友列表
    /// </summary>
    public interface IAddress : ILocalDbStorage, IStorage, ISharedTarget
    {
        /// <summary>
        /// 显示的名称
        /// </summary>
        string DisplayName { get; }
    }
}
