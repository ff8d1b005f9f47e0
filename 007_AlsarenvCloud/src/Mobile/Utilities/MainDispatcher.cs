/*
 * Runs work on the UI thread and wraps actions in a modal page by sending show and hide messages
 * through the IHandlerService dependency service. DoModalAction shows the page, runs the action,
 * hides the page even when the action throws, then runs the continuation; CheckUpgrade only sends
 * the show message before its action.
 */
#region

using System;

using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Mobile.Interface;

using Xamarin.Forms;

#endregion

namespace Alsaren.vCloud.Mobile.Utilities
{
    public class MainDispatcher : IMainDispatcher
    {
        /// <summary>
        /// Message codes passed as the first argument to IHandlerService.SendCustomMessage.
        /// </summary>
        public const int ShowModalPage = 1;
        public const int HideModalPage = 2;


        public Action<Action> UIInvoke { get; set; }
        
        public void Invoke(Action action)
        {
            // UIInvoke must be assigned before this is called.
            UIInvoke(action);
        }

        public void BeginInvoke(Action action)
        {
            // Queues the action on the main thread and returns without waiting for it.
            Device.BeginInvokeOnMainThread(action);
        }

        public void DoModalAction(Action action, string description = null, Action contiueAction = null)
        {
            DoModalAction(description, action, contiueAction);
        }

        /// <summary>
        /// The flags record how far the try block got, so finally sends a hide only when a show
        /// went out and the normal hide did not, e.g. when the action throws.
        /// </summary>
        private void DoModalAction(string description, Action action, Action contiueAction = null)
        {
            bool isShowPage = false;
            bool isHidePage = false;
            try
            {
                SendMessage(ShowModalPage, description);
                isShowPage = true;
                action?.Invoke();
                if (!isHidePage)
                {
                    SendMessage(HideModalPage, description);
                    isHidePage = true;
                }
            }
            catch (Exception ex)
            {
                // Errors from the action are logged and not rethrown, so callers cannot tell that
                // it failed.
                Logger.WriteLineError($"DoModalAction ex:{ex}");
            }
            finally
            {
                if (isShowPage && !isHidePage)
                {
                    SendMessage(HideModalPage, description);
                }
                
                try
                {
                    // The continuation runs after the page is hidden whether or not the action
                    // succeeded, and its own errors are logged separately.
                    contiueAction?.Invoke();
                }
                catch (Exception ex)
                {
                    Logger.WriteLineError($"DoModalAction continue action ex:{ex}");
                }
            }
        }

        public void CheckUpgrade(Action action, string description = "")
        {
            DoModalCheckUpgrade("GettingNewVersionInfo", action);
        }

        private void DoModalCheckUpgrade(string description,  Action action)
        {
            try
            {
                SendMessage(ShowModalPage, description);
                action?.Invoke();
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"DoModalCheckUpgrade ShowPage ex:{ex}");
            }
        }

        private void SendMessage(int what, string msg)
        {
            var handlerService = DependencyService.Get<IHandlerService>();
            // With no IHandlerService registered, the message is dropped.
            if (handlerService != null)
            {
                handlerService.SendCustomMessage(what, msg);
            }
        }
    }
}
