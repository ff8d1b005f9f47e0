/*
 * Tracks screen orientation, starting at Portrait. ChangeScreenStatus does nothing when the status
 * is unchanged. Otherwise it stores the new status, calls the single platform action, then raises
 * ScreenStatusChanged with a null sender.
 */
using Alsaren.IUS.Common.Client;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using System;

namespace Alsaren.vCloud.Common.Client.Managers.LiveUS
{
    public class ScreenStatusManager : ClientManager, IScreenStatusManager
    {
        private Action<ScreenStatus> _action;

        public event EventHandler<ScreenStatus> ScreenStatusChanged;
        public ScreenStatus CurrentScreenStatus { get; private set; }
        public ScreenStatusManager()
        {
            CurrentScreenStatus = ScreenStatus.Portrait;
        }

        public void ChangeScreenStatus(ScreenStatus screenStatus)
        {
            if (CurrentScreenStatus != screenStatus)
            {
                CurrentScreenStatus = screenStatus;
                // The platform action runs before event subscribers are notified.
                _action?.Invoke(screenStatus);
                ScreenStatusChanged?.Invoke(null, screenStatus);
            }
        }

        public void SetPlatFormAction(Action<ScreenStatus> action)
        {
            // Replaces any earlier action; only one is held at a time.
            _action = action;
        }
    }
}
