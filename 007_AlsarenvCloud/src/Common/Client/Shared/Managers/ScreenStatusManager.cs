/*
 * Holds the current screen orientation status, which starts as Portrait, and lets callers change
 * it and observe changes.
 */
using System;
using Alsaren.IUS.Common.Client;
using Alsaren.vCloud.Common.Client.Shared.Common.Extensions;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;

namespace Alsaren.vCloud.Common.Client.Shared.Managers
{
    public class ScreenStatusManager : ClientManager, IScreenStatusManager
    {
        public event EventHandler<ScreenStatus> ScreenStatusChanged;
        public ScreenStatus CurrentScreenStatus { get; private set; }

        public ScreenStatusManager()
        {
            CurrentScreenStatus = ScreenStatus.Portrait;
        }

        public void ChangeScreenStatus(ScreenStatus screenStatus)
        {
            CurrentScreenStatus = screenStatus;
            // Raised on every call, even when the status is unchanged, and always with a null
            // sender.
            ScreenStatusChanged?.Invoke(null, screenStatus);
        }
    }
}
