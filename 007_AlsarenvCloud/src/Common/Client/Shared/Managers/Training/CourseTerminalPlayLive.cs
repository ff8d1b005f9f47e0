/*
 * Splits merged-channel preview frames so that only the terminal image reaches the base handler;
 * every other frame passes through unchanged. On a PC login the split works on bytes through a
 * reused buffer, and on other login sources it yields bitmaps. If an exception occurs, it is
 * logged and the frame is dropped.
 */
using System;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Messages.Client.Training;
using Alsaren.vCloud.Push.Configuration;

namespace Alsaren.vCloud.Common.Client.Managers.Training
{
    public class CourseTerminalPlayLive: CoursePlayLive
    {
        public TerminalInfo TerminalInfo { get; set; }

        /// <summary>
        /// Reused across frames and passed by ref, so SplitImageData may fill or replace it.
        /// </summary>
        private LiveDataBytes _liveDataBytes = new LiveDataBytes();

        protected override void OnPreviewImageReceived(object sender, VideoFrameData e)
        {
            try
            {
                //实时互动预览，需要将返回的图像分离出终端数据
                var terminalInfo = TerminalInfo;

                // Splitting happens only when the source is TerminalLive and TerminalInfo exists
                // with merging enabled and both terminal and camera live enabled.
                var isMergeChannel = LiveDataSourceType == LiveDataSourceType.TerminalLive && terminalInfo != null &&
                                     terminalInfo.IsMergeChannel && terminalInfo.TerminalLiveEnabled && terminalInfo.CameraLiveEnabled;

                if (isMergeChannel)
                {
                    var width = terminalInfo.TerminalWidth;
                    var height = terminalInfo.TerminalHeight;

                   if(PlatformManager.LoginSource == LoginSource.PersonalComputer)
                    {
                        PlatformManager.ImageHelper.SplitImageData(ref _liveDataBytes, e, width, height, 0, 0);

                        //第一个图像为采集端数据
                        var terminalData = _liveDataBytes.TerminalData;

                        // The new frame carries the split terminal bytes at terminal size but
                        // keeps the incoming frame's ImageData.
                        base.OnPreviewImageReceived(sender,
                            new VideoFrameData(width, height, terminalData)
                            {
                                ImageData = e.ImageData
                            });
                    }
                    else
                    {
                        var cameraBitmaps = PlatformManager.ImageHelper.SplitImageBitmap(e, width, height, 0, 0);

                        //第一个图像为采集端数据
                        var terminalBitmap = cameraBitmaps.TerminalBitmap;

                        // This path passes null bytes and puts the terminal bitmap in ImageData.
                        base.OnPreviewImageReceived(sender,
                            new VideoFrameData(width, height, null)
                            {
                                ImageData = terminalBitmap
                            });
                    }
                }
                else
                {
                    base.OnPreviewImageReceived(sender, e);
                }

            }
            catch (Exception ex)
            {
                // Once this catch runs, the frame is never forwarded.
                Logger.WriteLineError($"CoursePlayLive OnPreviewImageReceived ex：{ex}");
            }
        }
    }
}
