using System;

namespace Alsaren.vCloud.Common.Client.Common.Interfaces
{
    /// <summary>
    /// 用于调度线程
    /// 如果绑定的是线程，则线程退出或绑定的线程，会失效
    /// </summary>
    public interface IMainDispatcher
    {
        /// <summary>
        /// 调度UI线程
        /// </summary>
        Action<Action> UIInvoke { get; set; }

        /// <summary>
        /// 执行主线程操作
        /// </summary>
        /// <param name="action">线程操作方法</param>
        void Invoke(Action action);

        /// <summary>
        /// 异步执行线程
        /// </summary>
        /// <param name="action">线程操作方法</param>
        void BeginInvoke(Action action);

        /// <summary>
        /// Runs an action as a modal step; the optional description and follow-up action default to
        /// null, so callers may omit both.
        /// </summary>
        void DoModalAction(Action action, string description = null, Action contiueAction = null);

        /// <summary>
        /// Wraps an upgrade check around the given action; the description is optional and defaults
        /// to null.
        /// </summary>
        void CheckUpgrade(Action action, string description=null);
    }
}
