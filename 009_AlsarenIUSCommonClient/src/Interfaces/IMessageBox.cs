/*
 * Contract for a message box that can be shown synchronously or awaited, returning a
 * MessageBoxResult.
 */
using System.Threading.Tasks;
using Alsaren.IUS.Common.Client.Enums;

namespace Alsaren.IUS.Common.Client.Interfaces
{
    public interface IMessageBox
    {
        MessageBoxResult Show();
        Task<MessageBoxResult> ShowAsync();
    }
}
