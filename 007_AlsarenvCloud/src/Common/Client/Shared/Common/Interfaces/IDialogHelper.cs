/*
 * Awaitable message box whose result reports the button that was pressed.
 */
using System.Threading.Tasks;
using Alsaren.IUS.Common.Client.Enums;

namespace Alsaren.vCloud.Common.Client.Shared.Common.Interfaces
{
    public interface IDialogHelper
    {

        /// <summary>
        /// The button set defaults to Ok and both button texts default to empty strings.
        /// </summary>
        Task<MessageBoxResult> AlterMessage(string message, string title, MessageBoxButtonEnum messageBoxButtonEnum = MessageBoxButtonEnum.Ok, string negativeText = "", string positiveText = "");
    }
}
