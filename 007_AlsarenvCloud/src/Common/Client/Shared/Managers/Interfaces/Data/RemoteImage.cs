/*
 * Image model that also records the terminal record and data ids it refers to.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data
{
    public class RemoteImage : ImageModel
    {
        public string TerminalRecordId { get; set; }

        public string TerminalDataId { get; set; }

        public RemoteImage()
        {
        }


    }
}
