/*
 * Declares a manager holding the current ScreenStatus, with a method to change it, an event for
 * changes and a hook for a platform callback.
 */
using System;

using Alsaren.IUS.Common.Client;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    /// <summary>界面屏幕状态管理器，用于改变界面状态</summary>
    public interface IScreenStatusManager : IClientManager,
        IDisposable
    {
        /// <summary>当前界面屏幕状态变化事件</summary>
        event EventHandler<ScreenStatus> ScreenStatusChanged;

        /// <summary>当前界面屏幕状态</summary>
        ScreenStatus CurrentScreenStatus { get; }

        /// <summary>改变界面屏幕状态</summary>
        /// <param name="screenStatus">界面屏幕状态</param>
        void ChangeScreenStatus(ScreenStatus screenStatus);

        /// <summary>
        /// Takes an Action&lt;ScreenStatus&gt; callback with the same type as the
        /// ScreenStatusChanged payload.
        /// </summary>
        void SetPlatFormAction(Action<ScreenStatus> action);
    }
}
