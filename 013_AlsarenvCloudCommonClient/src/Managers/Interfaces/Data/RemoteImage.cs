/*
 * ImageModel extended with settable TerminalRecordId and TerminalDataId strings.
 */
namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data
{
    public class RemoteImage:ImageModel
    {
        public string TerminalRecordId { get; set; }

        public string TerminalDataId { get; set; }
    }
}
