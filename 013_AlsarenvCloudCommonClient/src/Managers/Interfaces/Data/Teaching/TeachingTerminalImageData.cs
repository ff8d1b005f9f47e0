/*
 * Describes one terminal image or video item used in teaching: its type, application, preview
 * token, creation time, submission flag and file list. It also holds preview bytes and raises
 * PreviewImageChanged when those bytes are replaced.
 */
using System;
using System.Collections.Generic;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Attribute;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Teaching
{
    public class TeachingTerminalImageData : LocalDbModelBase
    {
        #region Event Managers
        public event EventHandler PreviewImageChanged;
        #endregion

        #region Public Properties

        public string Id { get; set; }

        public VidType DataType { get; }

        /// <summary>
        /// True only for the VideoId and ActivityVideo types.
        /// </summary>
        public bool IsMovie => DataType == VidType.VideoId || DataType == VidType.ActivityVideo;

        public string Application { get; set; }

        public string PreviewFileToken { get; }

        private byte[] _previewImage;

        /// <summary>
        /// The getter never returns null; while nothing is stored it hands out a new empty array.
        /// The setter compares array references, not contents, so a new array with equal bytes
        /// still raises the event. Example: reading PreviewImage while it is unset and assigning
        /// the result back stores that empty array and fires the event once.
        /// </summary>
        public byte[] PreviewImage
        {
            get { return _previewImage ?? new byte[0]; }
            set
            {
                if (this._previewImage != value)
                {
                    this._previewImage = value;
                    PreviewImageChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        public DateTime CreateTime { get; }

        [CustomIgnore]
        public IList<ExamDataFileInfo> Files { get; }
        #endregion

        #region Public Proporties
        public bool HasSubmited { get; }
        #endregion

        #region Construct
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
        /// <summary>
        /// Leaves Files null and DataType, PreviewFileToken, CreateTime and HasSubmited at their
        /// defaults, because those properties have no setters.
        /// </summary>
        public TeachingTerminalImageData()
        {
        }
        #endregion
    }
}
