/*
 * Holds one exam item's ids, movie flag and file token, plus AI diagnosis results parsed from JSON
 * at construction. It also carries settable quality control values. Setting IfShowQCLogo raises
 * IfShowQCLogoHandler on every assignment, even when the value is unchanged.
 */
using System;
using System.Collections.Generic;
using DisplayPlugin.Managers.Interfaces.Data;
using Newtonsoft.Json;
using Alsaren.IUS.Common.Interfaces;
using Alsaren.vCloud.Protocol.Infrastructures.AIDiagnosis;
using Alsaren.vCloud.Protocol.Infrastructures.CommonClass;

namespace DisplayPlugin.Managers.Interfaces.Data
{
    public class VidExamData : IFileStorage
    {
        public string Id { get; }
        public string ExamRecordId { get; }
        public bool IsMovie { get; }
        public string FileToken { get; }
        public IEnumerable<AIDiagResultInfo> AIDiagResults { get; }
        public int AIDiagnosisStatus { get; }
        private bool _ifShowQCLogo;
        public event EventHandler IfShowQCLogoHandler;

        public bool IfShowQCLogo
        {
            get { return _ifShowQCLogo; }
            set
            {
                if (_ifShowQCLogo != value)
                {
                    _ifShowQCLogo = value;
                }

                // Fires outside the change check, so assigning true twice notifies twice. The
                // sender is the boxed new bool, not this object.
                IfShowQCLogoHandler?.Invoke(value, EventArgs.Empty);
            }
        }

        public int QualityControlCount { get; set; }
        public double CurrentQCScore { get; set; }

        /// <summary>
        /// aiDiagnosisStatus is 0 when omitted.
        /// </summary>
        public VidExamData(string id, string examRecordId, bool isMovie, string fileToken,string aIDiagResults,int aiDiagnosisStatus=0)
        {
            this.Id = id;
            this.ExamRecordId = examRecordId;
            this.IsMovie = isMovie;
            this.FileToken = fileToken;
            // Expects a JSON array of AIDiagResultInfo. A JSON null gives a null AIDiagResults,
            // and malformed text throws out of the constructor.
            this.AIDiagResults =  JsonConvert.DeserializeObject<List<AIDiagResultInfo>>(aIDiagResults);
            this.AIDiagnosisStatus = aiDiagnosisStatus;
        }
    }
}
