/*
 * Declares a client manager that exposes the current ScreenStatus, changes it through
 * ChangeScreenStatus, and has a change event typed with ScreenStatus.
 */
using System;
using Alsaren.IUS.Common.Client;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces
{
    public interface IScreenStatusManager : IClientManager
    {
        event EventHandler<ScreenStatus> ScreenStatusChanged;

        ScreenStatus CurrentScreenStatus { get; }

        void ChangeScreenStatus(ScreenStatus screenStatus);
    }
}
