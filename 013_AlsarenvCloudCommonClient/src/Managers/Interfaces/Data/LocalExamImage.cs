using System;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data
{
    /// <summary>
    /// 数据库本地化存储的图片模型
    /// </summary>
    public class LocalExamImage : ImageModel, IUserStorageData
    {
        /// <summary>
        /// 病例ID
        /// </summary>
        public string ExamRecordId { get; }


        /// <summary>
        /// 构建一个本地化图片
        /// </summary>
        /// <param name="imageBytes">图片源</param>
        /// <param name="examRecordId">病例ID</param>
        /// <param name="examDataId">图片图像ID</param>
        /// <param name="carotidType">颈动脉类型,目前只有颈动脉有值(固定三种，共*_长轴_短轴_斜轴_)</param>
        public LocalExamImage(byte[] imageBytes, string examRecordId, string examDataId, string carotidType = "")
        {
            this.ImageBytes = imageBytes;
            this.ExamRecordId = examRecordId;
            // The clock is read once so the seconds part and the milliseconds part come from the
            // same instant.
            var now = DateTime.Now;
            // The Id is examDataId, then "-", then 17 digits: local time to the second plus
            // zero-padded milliseconds, so 7 ms becomes "007". Two images for one examDataId in
            // the same millisecond get the same Id.
            this.Id = examDataId + "-" + $"{now:yyyyMMddHHmmss}{now.Millisecond:d3}";

            //颈动脉相关图片id后缀注明类型
            if (!string.IsNullOrWhiteSpace(carotidType))
            {
                // An empty or whitespace-only carotidType adds nothing. Otherwise the Id ends in
                // "-(type)".
                this.Id = this.Id + "-(" + carotidType + ")";
            }
        }

        /// <summary>
        /// 构建一个本地化图片
        /// </summary>
        /// <param name="id">图片ID</param>
        /// <param name="imageBytes">图片源</param>
        /// <param name="examRecordId">病例ID</param>
        public LocalExamImage(string id, byte[] imageBytes, string examRecordId)
        {
            // Keeps the supplied id as is, with no timestamp added.
            this.Id = id;
            this.ImageBytes = imageBytes;
            this.ExamRecordId = examRecordId;
        }
    }


    /// <summary>
    /// 本地化围产期-工作单图片
    /// </summary>
    public class WorkSheetImage : LocalExamImage
    {
        /// <summary>
        /// Like ObGraphImage, this passes no carotidType, so Ids built here never get the "-(type)"
        /// suffix.
        /// </summary>
        public WorkSheetImage(byte[] imageBytes, string examRecordId, string examDataId) : base(imageBytes, examRecordId, examDataId)
        {
        }

        public WorkSheetImage(string id, byte[] imageBytes, string examRecordId) : base(id, imageBytes, examRecordId)
        {
        }
    }

    /// <summary>
    /// 本地化妇科图片
    /// </summary>
    public class ObGraphImage : LocalExamImage
    {
        public ObGraphImage(byte[] imageBytes, string examRecordId, string examDataId) : base(imageBytes, examRecordId, examDataId)
        {
        }

        public ObGraphImage(string id, byte[] imageBytes, string examRecordId) : base(id, imageBytes, examRecordId)
        {
        }
    }

    /// <summary>
    /// 本地化的AI诊断图片
    /// </summary>
    public class AIDiagnosisImage : LocalExamImage
    {
        /// <summary>
        /// 音视频的帧下标（从0开始）（vid图片为0）
        /// </summary>
        public int Index { get; set; }

        /// <summary>
        /// 截图像素表示的长度
        /// </summary>
        public double PixelLength { get; set; }

        /// <summary>
        /// 构建一个本地AI诊断图片对象
        /// </summary>
        /// <param name="imageBytes">图片源</param>
        /// <param name="examRecordId">病例ID</param>
        /// <param name="examDataId">图片本体ID</param>
        /// <param name="index">当前图片下标</param>
        public AIDiagnosisImage(byte[] imageBytes, string examRecordId, string examDataId, int index) : base(imageBytes, examRecordId, examDataId)
        {
            // Replaces the base's timestamped Id with examDataId and the frame index, so "D1" and
            // 0 give "D1-0". The same frame always maps to the same Id.
            this.Id = examDataId + "-" + index;
        }

        /// <summary>
        /// An AI diagnosis image kept under its report value id, without a scale (the report editor stores the images
        /// of a report this way).
        /// </summary>
        public AIDiagnosisImage(string id, byte[] imageBytes, string examRecordId) : base(id, imageBytes, examRecordId)
        {
        }


        /// <summary>
        /// 构建一个本地AI图片对象(带比例尺)
        /// </summary>
        /// <param name="id">图片像素ID</param>
        /// <param name="imageBytes">图片流源</param>
        /// <param name="examRecordId">病例ID</param>
        /// <param name="pixelLength">像素长度</param>
        public AIDiagnosisImage(string id, byte[] imageBytes, string examRecordId, double pixelLength) : base(id, imageBytes, examRecordId)
        {
            this.PixelLength = pixelLength;
        }
    }

    /// <summary>
    /// 颈动脉AI智能测量分析块截取的图片
    /// </summary>
    public class CarotidAIMeasureImage : LocalExamImage
    {
        /// <summary>
        /// 颈动脉AI智能测量分析块截取的图片
        /// </summary>
        /// <param name="imageBytes">图片源</param>
        /// <param name="examRecordId">病例ID</param>
        /// <param name="examDataId">数据ID</param>
        /// <param name="id">图片ID</param>
        public CarotidAIMeasureImage(byte[] imageBytes, string examRecordId, string examDataId, string id) : base(imageBytes, examRecordId, examDataId)
        {
            // The timestamped Id built by the base constructor is discarded in favour of the given
            // id.
            this.Id = id;
        }

        /// <summary>
        /// 颈动脉AI智能测量分析块截取的图片
        /// </summary>
        /// <param name="id">图片ID</param>
        /// <param name="imageBytes">图片源</param>
        /// <param name="examRecordId">病例ID</param>
        public CarotidAIMeasureImage(string id, byte[] imageBytes, string examRecordId) : base(id, imageBytes, examRecordId)
        {
        }
    }
}
