/*
 * UI-thread dispatch contract with synchronous and queued invocation and a settable UIInvoke
 * delegate. It also has helpers for modal and upgrade actions that take optional descriptions.
 */
using System;

namespace Alsaren.vCloud.Common.Client.Shared.Common.Interfaces
{
    public interface IMainDispatcher
    {
        Action<Action> UIInvoke { get; set; }

        void Invoke(Action action);

        void BeginInvoke(Action action);

        void DoModalAction(Action action, string description = null, Action contiueAction = null);

        /// <summary>
        /// 参数内为返回成功之后执行的操作。
        /// </summary>
        /// <param name="action"></param>
        void CheckUpgrade(Action action, string description = null);
    }
}
