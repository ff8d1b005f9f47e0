/*
 * Reports whether a doctor is online and whether their version is valid.
 */
namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.RemoteConsultation
{
    /// <summary>
    /// 医生在线信息
    /// </summary>
    public class DoctorVersionInfo
    {
        public bool IsOnline { get; set; }

        public bool IsValidVersion { get; set; }
    }
}
