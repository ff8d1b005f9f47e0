/*
 * Client-side model of one exam data item, image or movie, with its files, comments, patient and
 * carotid info. Three setters raise change events so views can refresh: preview bytes, download
 * state and AI diagnosis status. DataMember and IgnoreDataMember attributes mark which members are
 * meant for serialization and which are derived on read, such as IsMovie and PreviewFileToken.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Alsaren.IUS.Common.Args;
using Alsaren.IUS.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Common.Models;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Infrastructures.CommonClass;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data
{
    /// <summary>
    /// term info
    /// </summary>
    public class ExamData : ClientModel, IFileStorage
    {
        #region events

        /// <summary>
        /// Raised on every PreviewImageBytes assignment, even when the same array is assigned
        /// again.
        /// </summary>
        public event EventHandler PreviewImageChanged;

        /// <summary>
        /// Raised only when AIDiagnosisStatus changes to a different value.
        /// </summary>
        public event EventHandler AIDiagnosisStatusChanged;

        /// <summary>
        /// Raised only when DownloadState changes to a different value.
        /// </summary>
        public event EventHandler DownloadStateChanged;

        public event EventHandler<CollectionChangedArgs<ExamDataComment>> CommentsChangedArgs;

        #endregion

        #region fields

        private byte[] _previewImageBytes;

        private DownloadState _downloadState;

        private EnumAiDiagnosisStatus _aiDiagnosisStatus;

        #endregion

        #region properties

        [DataMember]
        public string Application { get; set; }

        [DataMember]
        public VidType DataType { get; set; }

        /// <summary>
        /// True for both movie types in VidType, third-party and in-house; single frames are not
        /// movies.
        /// </summary>
        [IgnoreDataMember]
        public bool IsMovie
        {
            get
            {
                return DataType == VidType.ThirdVidMovie || DataType == VidType.AlsarenVidMovie;
            }
        }

        /// <summary>
        /// True for the movie and single-frame variants of the in-house type, so an in-house movie
        /// is both IsMovie and IsAlsarenImage.
        /// </summary>
        [IgnoreDataMember]
        public bool IsAlsarenImage
        {
            get
            {
                return DataType == VidType.AlsarenVidMovie || DataType == VidType.AlsarenVidSingle;
            }
        }

        /// <summary>
        /// Builds a new FileToken from the stored string on every read; only the string itself is
        /// serialized.
        /// </summary>
        [IgnoreDataMember]
        public FileToken PreviewFileToken
        {
            get { return new FileToken(PreviewFileTokenString); }
        }

        [DataMember]
        public string PreviewFileTokenString { get; set; }

        /// <summary>
        /// Unlike the other notifying setters this one does not compare first, so reassigning the
        /// same bytes still notifies subscribers.
        /// </summary>
        [DataMember]
        public byte[] PreviewImageBytes
        {
            get { return _previewImageBytes; }
            set
            {
                _previewImageBytes = value;
                OnPreviewImageBytesChanged();
            }
        }

        /// <summary>
        /// The comparison means setting the current state again raises nothing; only real
        /// transitions notify.
        /// </summary>
        [DataMember]
        public DownloadState DownloadState
        {
            get { return _downloadState; }
            set
            {
                if (_downloadState != value)
                {
                    _downloadState = value;
                    OnDownloadState();
                }
            }
        }

        [DataMember]
        public IList<ExamDataFileInfo> Files { get; set; }

        [DataMember]
        public List<ExamDataComment> Comments { get; set; }

        [DataMember]
        public PatientInfo PatientInfo { get; set; }

        [DataMember]
        public string ExamRecordId { get; set; }

        [DataMember]
        public CarotidInfo CarotidInfo { get; set; }
        /// <summary>
        /// Id, Index, CreateTime, AIDiagResults, LengthPerPixel and AIDiagnosisStatus carry no
        /// data-contract attributes.
        /// </summary>
        public string Id { get; set; }

        public int Index { get; set; }

        public DateTime CreateTime { get; set; }

        public IEnumerable<AIDiagResultInfo> AIDiagResults { get; set; }

        public double LengthPerPixel { get; set; }

        /// <summary>
        /// AI诊断状态
        /// </summary>
        public EnumAiDiagnosisStatus AIDiagnosisStatus
        {
            get { return _aiDiagnosisStatus; }
            set
            {
                if (_aiDiagnosisStatus != value)
                {
                    _aiDiagnosisStatus = value;
                    OnAIDiagnosisStatusChanged();
                }
            }
        }

        #endregion

        #region ctor

        /// <summary>
        /// Starts Files and Comments as empty lists so they can be appended to at once; PatientInfo
        /// and CarotidInfo stay null until assigned.
        /// </summary>
        public ExamData()
        {
            Files = new List<ExamDataFileInfo>();
            Comments = new List<ExamDataComment>();
        }

        #endregion

        #region private method

        /// <summary>
        /// The null-conditional invoke skips the call when no handler is subscribed; the three
        /// raisers share this pattern.
        /// </summary>
        private void OnPreviewImageBytesChanged()
        {
            PreviewImageChanged?.Invoke(this, EventArgs.Empty);
        }

        private void OnDownloadState()
        {
            DownloadStateChanged?.Invoke(this, EventArgs.Empty);
        }

        private void OnAIDiagnosisStatusChanged()
        {
            AIDiagnosisStatusChanged?.Invoke(this, EventArgs.Empty);
        }
        #endregion
    }
}
