/*
 * Contract for showing a message box asynchronously. Callers choose the buttons and optional
 * button texts, then await the MessageBoxResult.
 */
using Alsaren.IUS.Common.Client.Enums;
using System.Threading.Tasks;

namespace Alsaren.vCloud.Common.Client.Common.Interfaces
{
    public interface IDialogHelper
    {
        Task<MessageBoxResult> AlterMessage(string message, string title, MessageBoxButtonEnum messageBoxButtonEnum = default(MessageBoxButtonEnum), string negativeText = "", string positiveText = "");
    }
}
