/*
 * Serializable pair of nullable values, PPSACoefficient and PSA; Clone copies both, so the copy
 * shares nothing with the original.
 */
using System.Runtime.Serialization;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data
{
    [DataContract]
    public class PatientURInfo
    {
        [DataMember] public float? PPSACoefficient { get; set; }

        [DataMember] public float? PSA { get; set; }

        public PatientURInfo Clone()
        {
            return new PatientURInfo
            {
                PPSACoefficient = this.PPSACoefficient,
                PSA = this.PSA
            };
        }
    }
}
