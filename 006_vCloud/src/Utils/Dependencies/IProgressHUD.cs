/*
 * Contract for showing and dismissing progress overlays, toasts and error messages, most with an
 * optional custom text.
 */
using System;

namespace vCloud.Utils.Dependencies
{
	public interface IProgressHUD
	{
		void ShowMessage();
		void ShowMessage(string message);
        /// <summary>
        /// Every parameter is optional. The cancellation message delay defaults to 20000, and the
        /// other parameters default to null.
        /// </summary>
        void ShowCancellableMessage(string message = null,
            string cancellationMessage = null,
            uint cancellationMessageDelay = 20000,
            string cancelButtonLabel = null,
            Action cancellingCallBackMethod = null);
		void ShowMessageClearType();
		void ShowMessageClearType(string message);
		void ToastMessage();
		void ToastMessage(string message);
        void ErrorMessage(string message);

        void Dismiss();
	}
}
