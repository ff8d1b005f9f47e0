/*
 * Audio formats amr and wav; the member names are lowercase format names.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data
{
    public enum AudioType
    {
        amr,
        wav
    }
}
