/*
 * Describes one terminal image or movie used in teaching, with a preview image whose changes raise
 * an event and a list of exam data files. The full constructor fixes type, token, time and the
 * submission flag; after that, only Id, Application and PreviewImage can change.
 */
using System;
using System.Collections.Generic;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Attribute;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Teaching
{
    public class TeachingTerminalImageData : LocalDbModelBase
    {
        private byte[] _previewImage;

        public event EventHandler PreviewImageChanged;

        public string Id { get; set; }

        public VidType DataType { get; }

        /// <summary>
        /// Only the two movie VidType values count; every other type reads as not a movie.
        /// </summary>
        public bool IsMovie => DataType == VidType.ThirdVidMovie || DataType == VidType.AlsarenVidMovie;

        public string Application { get; set; }

        public string PreviewFileToken { get; }

        public byte[] PreviewImage
        {
            // While nothing is stored, reads return an empty array instead of null.
            get { return _previewImage ?? new byte[0]; }
            set
            {
                // The check is by reference, so a new array holding the same bytes still raises
                // PreviewImageChanged.
                if (_previewImage != value)
                {
                    _previewImage = value;
                    PreviewImageChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        public DateTime CreateTime { get; }

        [CustomIgnore]
        public IList<ExamDataFileInfo> Files { get; }

        public bool HasSubmited { get; }

        public TeachingTerminalImageData(string id, VidType type, string application, string fileToken, DateTime createTime, bool hasSubmited)
        {
            Id = id;
            DataType = type;
            Application = application;
            PreviewFileToken = fileToken;
            CreateTime = createTime;
            HasSubmited = hasSubmited;
            Files = new List<ExamDataFileInfo>();
        }

        public TeachingTerminalImageData()
        {
        }
    }
}
