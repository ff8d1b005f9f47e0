/*
 * Message box that can be shown either blocking or awaited; both forms return the result chosen.
 */
using System.Threading.Tasks;
using Alsaren.vCloud.Common.Client.Shared.Common.Enums;

namespace Alsaren.vCloud.Common.Client.Shared.Common.Interfaces
{
    public interface IMessageBox
    {
        MessageBoxResult Show();

        Task<MessageBoxResult> ShowAsync();
    }
}
