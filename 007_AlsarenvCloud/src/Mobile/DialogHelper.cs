/*
 * Shows a translated alert on the application's main page and maps the pressed button to a
 * MessageBoxResult. The title, the message and every button label pass through
 * TranslateHelper.Translate, so callers pass keys or text it can look up. Empty labels fall back
 * to the defaults OK, Cancel, Yes and No, which are translated as well.
 */
using Alsaren.IUS.Common.Client.Enums;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Utilities;
using Xamarin.Forms;

namespace Alsaren.vCloud.Mobile
{
    public class DialogHelper : IDialogHelper
    {
        public async Task<MessageBoxResult> AlterMessage(string message, string title, MessageBoxButtonEnum messageBoxButtonEnum = MessageBoxButtonEnum.OK,string negativeText = "", string positiveText = "")
        {
            // In OK mode with no positiveText, a single button is shown, labelled negativeText or
            // OK. It always reports OK, since a one-button alert gives no answer to read.
            if (messageBoxButtonEnum == MessageBoxButtonEnum.OK)
            {
                if (string.IsNullOrEmpty(positiveText))
                {
	                string buttonText = string.IsNullOrEmpty(negativeText) ? "OK" : negativeText;
                    await Application.Current.MainPage.DisplayAlert(
                        TranslateHelper.Translate(title),
                        TranslateHelper.Translate(message),
                        TranslateHelper.Translate(buttonText));
	                return MessageBoxResult.OK;
                }
                else
                {
                    // When positiveText is set, it labels the accept button; negativeText, or
                    // "Cancel" if it is empty, labels the cancel button.
                    string buttonText = positiveText;
                    string cancelText = string.IsNullOrEmpty(negativeText) ? "Cancel" : negativeText;
                    bool answer = await Application.Current.MainPage.DisplayAlert(
                        TranslateHelper.Translate(title),
                        TranslateHelper.Translate(message),
                        TranslateHelper.Translate(buttonText),
                        TranslateHelper.Translate(cancelText));
                    return answer ? MessageBoxResult.OK : MessageBoxResult.Cancel;
                }
            }
            else if (messageBoxButtonEnum == MessageBoxButtonEnum.YesNo)
            {
                // YesNo mode maps the accept button to Yes and the cancel button to No. For
                // example, positiveText "Delete" with an empty negativeText shows Delete and No.
                string acceptText = string.IsNullOrEmpty(positiveText) ? "Yes" : positiveText;
                string cancelText = string.IsNullOrEmpty(negativeText) ? "No" : negativeText;
                bool answer = await Application.Current.MainPage.DisplayAlert(
                        TranslateHelper.Translate(title),
                        TranslateHelper.Translate(message),
                        TranslateHelper.Translate(acceptText),
                        TranslateHelper.Translate(cancelText));
	            return answer ? MessageBoxResult.Yes : MessageBoxResult.No;
            }
	        
	        // Any other button kind shows nothing and returns Yes at once.
	        return MessageBoxResult.Yes;
        }
    }
}
