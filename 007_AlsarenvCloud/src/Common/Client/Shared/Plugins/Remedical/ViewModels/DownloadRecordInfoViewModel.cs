/*
 * Holds a three-level tree for showing downloads: a record entry holds exam data entries, and each
 * of those holds file entries. Record and data entries keep fixed ids after construction, and
 * callers fill their collections. Only the file entries change afterwards, reporting their
 * Progress and Status through property notifications.
 */
using System;
using System.Collections.ObjectModel;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Plugins.Remedical.ViewModels
{
    public class DownloadRecordInfoViewModel : ViewModel
    {
        /// <summary>
        /// 检查记录Id
        /// </summary>
        public string ExamRecordId { get; }

        /// <summary>
        /// 病人姓名
        /// </summary>
        public string PatientName { get; }

        public ObservableCollection<DownloadDataInfoViewModel> DataInfoes { get; }

        public DownloadRecordInfoViewModel(string examRecordId, string patientName)
        {
            ExamRecordId = examRecordId;
            PatientName = patientName;
            DataInfoes = new ObservableCollection<DownloadDataInfoViewModel>();
        }
    }

    /// <summary>
    /// Unlike the other two levels this has no ViewModel base, so it raises no property
    /// notifications of its own; only FileInfoes reports items being added or removed.
    /// </summary>
    public class DownloadDataInfoViewModel
    {
        /// <summary>
        /// 检查数据Id
        /// </summary>
        public string ExamDataId { get; }

        public ObservableCollection<DownloadFileInfoViewModel> FileInfoes { get; }

        public DownloadDataInfoViewModel(string examDataId)
        {
            ExamDataId = examDataId;
            FileInfoes = new ObservableCollection<DownloadFileInfoViewModel>();
        }
    }

    public class DownloadFileInfoViewModel : ViewModel
    {
        private double _progress;
        private DownloadState _status;

        /// <summary>
        /// 图片类型
        /// </summary>
        public ImageQuality ImageQuality { get; }

        /// <summary>
        /// 文件下载进度
        /// </summary>
        public double Progress
        {
            get { return _progress; }
            set
            {
                // Changes of 0.01 or less are ignored, which limits notification traffic; for
                // example, moving from 0.50 to 0.505 keeps 0.50 and raises nothing.
                if (Math.Abs(_progress - value) > 0.01)
                {
                    _progress = value;
                    OnPropertyChanged(() => Progress);
                }
            }
        }

        /// <summary>
        /// 是否Cine
        /// </summary>
        public bool IsCine { get; }

        /// <summary>
        /// 当前文件在ExamData下的序号（用于显示CineJpg序号）
        /// </summary>
        public int Index { get; }

        public DownloadState Status
        {
            get { return _status; }
            set
            {
                // Notifies only on a real change, so setting the same state again is silent.
                if (_status != value)
                {
                    _status = value;
                    OnPropertyChanged(() => Status);
                }
            }
        }

        public DownloadFileInfoViewModel(ImageQuality imageQuality, double progress, bool isCine, int index)
        {
            ImageQuality = imageQuality;
            // Goes through the Progress setter while _progress is still 0, so a starting value
            // within 0.01 of zero (such as 0.005) is stored as 0.
            Progress = progress;
            IsCine = isCine;
            Index = index;
        }
    }
}
