using System;

namespace Alsaren.vCloud.Common.Client.Plugins.Teaching.ViewModels
{
    /// <summary>
    /// 直播视频处理类
    /// </summary>
    public class LiveDeskViewModel : LiveVideoViewModelBase
    {
        /// <summary>
        /// Gets or sets the upload URL.
        /// </summary>
        /// <value>The upload URL.</value>
        public string UploadUrl { get; set; }

        /// <summary>
        /// Occurs when [started].
        /// </summary>
        public event EventHandler Started;

        /// <summary>
        /// Retries the play.
        /// </summary>
        public override void RetryPlay()
        {
        }

        /// <summary>
        /// Raises the started.
        /// </summary>
        public void RaiseStarted()
        {
            // Raised only when a caller invokes RaiseStarted, on that caller's thread.
            Started?.Invoke(this, EventArgs.Empty);
        }
    }
}
