/*
 * Serializable group of nullable patient fields (AB, Ectopic, Gravida, LMP, Para) with a copy
 * method that subclasses can hide.
 */
using System;
using System.Runtime.Serialization;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data
{
    [DataContract]
    public class PatientGYNInfo
    {
        [DataMember] public int? AB { get; set; }

        [DataMember] public string Ectopic { get; set; }

        [DataMember] public int? Gravida { get; set; }

        /// <summary>
        /// Starts at the parsed default date rather than null for constructed instances;
        /// data-contract deserialization skips this initializer.
        /// </summary>
        [DataMember] public DateTime? LMP { get; set; } = DateTime.Parse("1900-1-1");

        [DataMember] public int? Para { get; set; }

        /// <summary>
        /// Copies all five fields; they are nullable value types or strings, so the copy shares
        /// nothing mutable.
        /// </summary>
        public PatientGYNInfo Clone()
        {
            return new PatientGYNInfo
            {
                AB = this.AB,
                Ectopic = this.Ectopic,
                Gravida = this.Gravida,
                LMP = this.LMP,
                Para = this.Para
            };
        }
    }
}
