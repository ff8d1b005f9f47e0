/*
 * Turns remote-control messages into bytes and back, starts a pipe for a process and an account,
 * and maps an event object to an API view model.
 */
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.AfterSales.RemoteControl;
using Alsaren.vCloud.Common.Client.Shared.Plugins.AfterSales.ViewModels;

namespace Alsaren.vCloud.Common.Client.Shared.Common.Interfaces
{
    public interface IMessageConvert
    {
        void StartPipe(int pid, string accountName, string accountId);

        byte[] ConvertToBytes(RmControlMessage message);

        RmControlMessage ConvertToMessage(byte[] buffer);

        ApiInfoViewModel GetViewModelFromEvert(object obj);
    }
}
