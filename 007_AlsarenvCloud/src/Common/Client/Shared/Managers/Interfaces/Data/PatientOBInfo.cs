/*
 * Extends the shared nullable patient fields with fetus count, BBT, due date and gestational age
 * values, plus a copy covering both levels.
 */
using System;
using System.Runtime.Serialization;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data
{
    [DataContract]
    public class PatientOBInfo : PatientGYNInfo
    {
        [DataMember] public int? FetusNumber { get; set; }

        /// <summary>
        /// BBT and EstimateDueDate start at the same parsed default date as LMP for constructed
        /// instances.
        /// </summary>
        [DataMember] public DateTime? BBT { get; set; } = DateTime.Parse("1900-1-1");

        [DataMember] public DateTime? EstimateDueDate { get; set; } = DateTime.Parse("1900-1-1");

        [DataMember] public int? GestationalAge { get; set; }

        [DataMember] public int? GestationalAgeOrigin { get; set; }

        /// <summary>
        /// Hides the base Clone. It copies the OB fields together with LMP, AB, Ectopic, Gravida and Para.
        /// </summary>
        public PatientOBInfo Clone()
        {
            // Called through a PatientGYNInfo reference, the base Clone runs instead and the OB
            // fields are lost.
            return new PatientOBInfo
            {
                FetusNumber = this.FetusNumber,
                BBT = this.BBT,
                EstimateDueDate = this.EstimateDueDate,
                GestationalAge = this.GestationalAge,
                GestationalAgeOrigin = this.GestationalAgeOrigin,
                LMP = this.LMP,
                AB = this.AB,
                Ectopic = this.Ectopic,
                Gravida = this.Gravida,
                Para = this.Para
            };
        }
    }
}
