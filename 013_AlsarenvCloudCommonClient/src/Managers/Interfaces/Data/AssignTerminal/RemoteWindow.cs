using System;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AssignTerminal
{
    /// <summary>
    /// 远程桌面类
    /// </summary>
    public class RemoteWindow : System.IDisposable
    {
        /// <summary>
        /// 数据id
        /// </summary>
        public long GlobalId { get; set; }
        /// <summary>
        /// 机构
        /// </summary>
        public string OrganizationId { get; set; }
        /// <summary>
        /// 显示器序列号
        /// </summary>
        public string Id { get; set; }
        /// <summary>
        /// 窗口表示形式
        /// </summary>
        public Window RemoteWindowText { get; set; }
        /// <summary>
        /// 窗口设置
        /// </summary>
        public int WindowNum { get; set; }
        /// <summary>
        /// 是否被设置
        /// </summary>
        public bool IsSetAlready { get; set; }
        /// <summary>
        /// 串口号
        /// </summary>
        public string MonitorSerial { get; set; }
        /// <summary>
        /// 所属显卡信息
        /// </summary>
        public GraphicsCard GraphicsCard { get; set; }
        /// <summary>
        /// 应用id
        /// </summary>
        public string AppId { get; set; } = GlobalConstant.NotMatch;
        /// <summary>
        /// 优先级
        /// </summary>
        public long Priority { get; set; }

        /// <summary>
        /// Disposes the window only when it is IDisposable, then drops the reference; calling
        /// Dispose twice does nothing further.
        /// </summary>
        public void Dispose()
        {
            (RemoteWindowText as IDisposable)?.Dispose();
            // Dropping the reference lets the window be collected and makes a second Dispose call
            // do nothing.
            RemoteWindowText = null;
        }
    }
}
