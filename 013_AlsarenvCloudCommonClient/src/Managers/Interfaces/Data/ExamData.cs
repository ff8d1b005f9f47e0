/*
 * Holds one exam image or clip for the client: its type, preview image, files, comments, patient
 * and carotid info, AI diagnosis state and quality-control fields. Views subscribe to the events
 * to hear when the preview bytes, download state or AI status change. The download and AI status
 * setters fire only when the value differs, while the preview setter fires on every assignment.
 * The constructor starts Files and Comments as empty lists. A small immutable name/value pair type
 * follows the class.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Alsaren.IUS.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Common.Models;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Infrastructures.AIDiagnosis;
using Alsaren.vCloud.Protocol.Infrastructures.CommonClass;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data {
    /// <summary>
    /// One exam image or clip. The PreviewImageBytes, DownloadState, AIDiagnosisStatus and
    /// IfShowQCLogo setters raise change notifications. Passive data satisfies both IsMovie and
    /// IsAlsarenImage, Active satisfies only IsMovie, and DigitalImage satisfies only
    /// IsAlsarenImage. PreviewFileToken is rebuilt from PreviewFileTokenString on every read.
    /// </summary>
    public class ExamData: ClientModel, IFileStorage
    {
        #region  event

        public event EventHandler PreviewImageChanged;
        public event EventHandler AIDiagnosisStatusChanged;
        public event EventHandler DownloadStateChanged;
        public event EventHandler<Alsaren.IUS.Common.Args.CollectionChangedArgs<ExamDataComment>> CommentsChangedArgs;

        #endregion

        #region field

        /// <summary>
        /// Stores the caller's array by reference, not a copy, so later edits to that array show
        /// here without raising PreviewImageChanged.
        /// </summary>
        private byte[] _previewImageBytes;
        private DownloadState _downloadState;
        private EnumAiDiagnosisStatus _aiDiagnosisStatus;
        private bool _ifShowQCLogo;
        #endregion

        #region property
        /// <summary>
        /// 应用程序类型
        /// </summary>
        [DataMember]
        public string Application { get; set; }

        /// <summary>
        /// 数据类型
        /// </summary>
        [DataMember]
        public VidType DataType { get; set; }

        /// <summary>
        /// 是否是动态影像
        /// </summary>
        [IgnoreDataMember]
        public bool IsMovie => DataType == VidType.Active || DataType == VidType.Passive;
        /// <summary>
        /// 是否是诊疗圈产生的数据 
        /// </summary>
        [IgnoreDataMember]
        public bool IsAlsarenImage => DataType == VidType.Passive || DataType == VidType.DigitalImage;

        /// <summary>
        /// 诊疗圈预览图的文件token
        /// </summary>
        [IgnoreDataMember]
        public FileToken PreviewFileToken => new FileToken(PreviewFileTokenString);

        /// <summary>
        /// 存储类型
        /// </summary>
        public StorageType StorageType { get; set; }

        /// <summary>
        /// 诊疗圈预览图的文件token
        /// </summary>
        [DataMember]
        public string PreviewFileTokenString { get; set; }

        /// <summary>
        /// 预览图
        /// </summary>
        [DataMember]
        public byte[] PreviewImageBytes
        {
            get => this._previewImageBytes;
            set
            {
                // Store first, then notify, so handlers that read PreviewImageBytes already see
                // the new bytes.
                this._previewImageBytes = value;
                // No equality check: assigning the same array again still raises
                // PreviewImageChanged.
                this.OnPreviewImageBytesChanged();
            }
        }

        /// <summary>
        /// 下载状态
        /// </summary>
        [DataMember]
        public DownloadState DownloadState
        {
            get => this._downloadState;
            set
            {
                // Comparing first means that setting the same state twice raises
                // DownloadStateChanged only once.
                if (this._downloadState != value)
                {
                    this._downloadState = value;
                    // Raised after the field is updated, so handlers read the new state from the
                    // object.
                    this.OnDownloadState();
                }
            }
        }

        /// <summary>
        /// 文件信息
        /// </summary>
        [DataMember]
        public IList<ExamDataFileInfo> Files { get; set; }

        /// <summary>
        /// 评论
        /// </summary>
        [DataMember]
        public List<ExamDataComment> Comments { get; set; }

        /// <summary>
        /// 病人信息
        /// </summary>
        [DataMember]
        public PatientInfo PatientInfo { get; set; }

        /// <summary>
        /// 病例ID
        /// </summary>
        [DataMember]
        public string ExamRecordId { get; set; }

        /// <summary>
        /// 颈动脉相关信息
        /// </summary>
        [DataMember]
        public CarotidInfo CarotidInfo { get; set; }

        /// <summary>
        /// 数据编号id
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// 排序索引
        /// </summary>
        public int Index { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime CreateTime { get; set; }

        /// <summary>
        /// AI诊断结果
        /// </summary>
        public IEnumerable<AIDiagResultInfo> AIDiagResults { get; set; }

        /// <summary>
        /// 比例尺
        /// </summary>
        public double LengthPerPixel { get; set; }

        /// <summary>
        /// AI诊断状态
        /// </summary>
        public EnumAiDiagnosisStatus AIDiagnosisStatus
        {
            get => this._aiDiagnosisStatus;
            set
            {
                // Same guard as DownloadState: an unchanged status raises no
                // AIDiagnosisStatusChanged.
                if (this._aiDiagnosisStatus != value)
                {
                    this._aiDiagnosisStatus = value;
                    this.OnAIDiagnosisStatusChanged();
                }
            }
        }


        /// <summary>
        /// AI诊断时间
        /// </summary>
        public string AIDiagnosisTime { get; set; }

        /// <summary>
        /// 图片位置信息
        /// </summary>
        public ImageLocationInfo ImageLocation { get; set; }
        #endregion

        /// <summary>
        /// 质控次数
        /// </summary>
        public int QualityControlCount { get; set; }

        /// <summary>
        /// 是否展示质控的icon
        /// </summary>
        public bool IfShowQCLogo
        {
            get => this._ifShowQCLogo;

            set
            {
                // This check only guards the store; the handler call below sits outside it.
                if (this._ifShowQCLogo != value)
                {
                    this._ifShowQCLogo = value;
                }
                // Fires on every assignment, unchanged value included, and passes the boxed bool
                // value as sender rather than this ExamData.
                this.IfShowQCLogoHandler?.Invoke(value, EventArgs.Empty);
            }
        }
        /// <summary>
        /// Handlers get the new flag from the sender argument, which is a bool, not the ExamData.
        /// </summary>
        public event EventHandler IfShowQCLogoHandler;

        public ExamData()
        {
            #region Initialize

            // Files and Comments start empty, not null, so a fresh ExamData can be enumerated or
            // added to at once.
            this.Files = new List<ExamDataFileInfo>();
            this.Comments = new List<ExamDataComment>();

            #endregion
        }

        /// <summary>
        /// 预览图改变通知
        /// </summary>
        private void OnPreviewImageBytesChanged()
        {
            // With no subscribers the null-conditional call does nothing; the sender is this
            // object and the args are empty, so handlers read the new bytes from
            // PreviewImageBytes.
            this.PreviewImageChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// 下载状态
        /// </summary>
        private void OnDownloadState()
        {
            // Same pattern: sender is this object and handlers read DownloadState for the value.
            this.DownloadStateChanged?.Invoke(this, EventArgs.Empty);
        }
        /// <summary>
        /// AI诊断状态改变
        /// </summary>
        private void OnAIDiagnosisStatusChanged()
        {
            // Raised only from the AIDiagnosisStatus setter, after the new value is stored.
            this.AIDiagnosisStatusChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// 当前图像得分
        /// </summary>
        public double CurrentQCScore { get; set; }
    }


    /// <summary>
    /// Name and Value are get-only and set once in the constructor, so an instance never changes.
    /// </summary>
    public class PatienInfoProperty
    {
        public string Name { get; }
        public string Value { get; }

        /// <summary>
        /// Both arguments are stored as given; nulls are accepted.
        /// </summary>
        public PatienInfoProperty(string name, string value)
        {
            this.Name = name;
            this.Value = value;
        }
    }
}
