/*
 * Builds report images from remotely held exam data. Each path syncs the exam record's cache into
 * a report cache folder under the account folder, opens a display channel from the cloud client at
 * the quality read from the ImageProcessingPriorType setting, downloads a frame and decodes it
 * with AlsarenImage. The remote path stores the raw frame as a RemoteImage and serves later
 * requests from that stored copy. The AI path always downloads, draws the AI lesion boxes and
 * numbers, appends the length per pixel and stores an AIDiagnosisImage. Errors in the download
 * steps are logged, leaving that ImageInfo without an ImageBuffer.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Interfaces;
using Alsaren.IUS.Common.IO;
using Alsaren.IUS.Common.Setting.Shared.ConfigModel.Parameters;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Shared.Managers.Local;
using Alsaren.vCloud.Common.Vid2;
using Alsaren.vCloud.Common.Vid2.Visuals;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Infrastructures.CommonClass;
using Alsaren.vCloud.Report.Shared.Models;
using Newtonsoft.Json;
using System.Text;
using Alsaren.IUS.Common.Log;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Report
{
    public class LocalImageCreator
    {
        private static LocalImageCreator _instance;
        private readonly ILocalDataManager _localDataManager;
        private readonly IvCloudClientManager _cloudClientManager;
        private readonly IExamDataManager _examDataManager;
        private readonly ISystemManager _systemManager;

        public static LocalImageCreator Instance
        {
            get
            {
                // The first read of Instance builds the shared object, and that constructor
                // resolves its four managers from AppManager at that moment.
                if (_instance == null)
                    _instance = new LocalImageCreator();
                return _instance;
            }
        }

        /// <summary>
        /// Resolves these managers once per instance. The image methods also look up
        /// IPlatformManager and IExamDataManager from AppManager each time they run.
        /// </summary>
        public LocalImageCreator()
        {
            _localDataManager = AppManager.Instance.GetManager<ILocalDataManager>();
            _examDataManager = AppManager.Instance.GetManager<IExamDataManager>();
            _cloudClientManager = AppManager.Instance.GetManager<IvCloudClientManager>();
            _systemManager = AppManager.Instance.GetManager<ISystemManager>();
        }

        /// <summary>
        /// Returns one ImageInfo per requested frame index, in the given order, all from the same
        /// exam data and at one quality read before the loop. Each frame is downloaded and
        /// annotated on its own, with no stored copy reused. For indices [0, 2] two entries come
        /// back even if one failed; the failed one has no ImageBuffer.
        /// </summary>
        public List<ImageInfo> GetRemoteImagesForAIReport(ExamData terminalData, IEnumerable<int> imageIndexList)
        {
            var imageQuality = GetImageQuality();
            var images = new List<ImageInfo>();
            foreach (var idx in imageIndexList)
            {
                var imageInfo = CreateReportImageForAIReport(terminalData, imageQuality, idx);
                images.Add(imageInfo);
            }
            return images;
        }

        /// <summary>
        /// Handles the exam datas one at a time, awaiting each before starting the next, so the
        /// output order matches the input. Every input yields an entry, including ones whose
        /// download failed.
        /// </summary>
        public async Task<IList<ImageInfo>> GetRemoteImagesAsync(IEnumerable<ExamData> examDatas)
        {
            var imageQuality = GetImageQuality();
            var images = new List<ImageInfo>();
            foreach (var dataItem in examDatas)
            {
                var imageInfo = await CreateReportImageAsync(dataItem, imageQuality);
                images.Add(imageInfo);
            }

            return images;
        }

        /// <summary>
        /// Synchronous form of CreateReportImageAsync that takes a frame index. The index selects
        /// the frame read by GetImageData, while DownloadImageData is called with 0.
        /// </summary>
        private ImageInfo CreateReportImage(ExamData terminalData, ImageQuality imageQuality, int imageIndex = 0)
        {
            var imageInfo = new ImageInfo
            {
                ExamDataId = terminalData.Id,
                Name = terminalData.Id,
                Type = ImageType.Remote,
            };

            // Stored remote images are keyed by record id, a vertical bar, then data id. For
            // record 12 and data 34 the key is "12|34". A hit skips the cache sync and the
            // download entirely.
            var remoteImageInfo = _localDataManager.Get<RemoteImage>($"{terminalData.ExamRecordId}|{terminalData.Id}");
            if (remoteImageInfo == null)
            {
                try
                {
                    var platformManager = AppManager.Instance.GetManager<IPlatformManager>();
                    var examDataManager = AppManager.Instance.GetManager<IExamDataManager>();
                    // The folder is the account folder joined with ReportFolder and
                    // RemoteCahcheFolder. The record's cache is synced into it before the channel
                    // is created from the same folder.
                    var cachFolder = Path.Combine(platformManager.AccountIdFolder, ReportStorage.ReportFolder, ReportStorage.RemoteCahcheFolder);
                    examDataManager.SyncExamDataCache(terminalData.ExamRecordId, cachFolder);

                    var displayChannel = _cloudClientManager.Remedical.CreateDisplayChannel(terminalData, imageQuality, cachFolder);
                    if (displayChannel != null)
                    {
                        displayChannel.DownloadImageData(0, true);
                        var alsarenImageData = displayChannel.GetImageData(imageIndex);

                        var alsarenImage = AlsarenImage.FromBytes(alsarenImageData);
                        // The channel is released once the frame bytes are decoded, since only
                        // alsarenImage is used after this point.
                        displayChannel.Dispose();

                        remoteImageInfo = new RemoteImage
                        {
                            TerminalDataId = terminalData.Id,
                            TerminalRecordId = terminalData.ExamRecordId,
                            ImageBytes = alsarenImage.ImageData
                        };

                        // Storing the frame here makes the next request for the same record and
                        // data take the cached branch below.
                        _localDataManager.Store(remoteImageInfo);
                        imageInfo.ImageBuffer = new ByteBuffer(alsarenImage.ImageData);
                    }
                    else
                        Logger.WriteLineError($"create display channel failed by terminalData:{terminalData.Id}, image quality:{imageQuality.ToString()} ");
                }
                catch (Exception ex)
                {
                    Logger.WriteLineError($"Convert remote image from terminaldata id {terminalData.Id} failed: {ex}");
                }
            }
            else
            {
                imageInfo.ImageBuffer = new ByteBuffer(remoteImageInfo.ImageBytes);
            }
            return imageInfo;
        }

        /// <summary>
        /// Unlike the remote path, this never reads a stored copy. The index is used for both the
        /// download and the read. On success, Name becomes the stored AIDiagnosisImage's Id;
        /// otherwise it stays the data id and no buffer is set.
        /// </summary>
        private ImageInfo CreateReportImageForAIReport(ExamData terminalData, ImageQuality imageQuality, int imageIndex)
        {
            var imageInfo = new ImageInfo
            {
                ExamDataId = terminalData.Id,
                Name = terminalData.Id,
                Type = ImageType.AIDiagnosis,
            };

            try
            {
                var platformManager = AppManager.Instance.GetManager<IPlatformManager>();
                var examDataManager = AppManager.Instance.GetManager<IExamDataManager>();
                var cachFolder = Path.Combine(platformManager.AccountIdFolder, ReportStorage.ReportFolder, ReportStorage.RemoteCahcheFolder);
                examDataManager.SyncExamDataCache(terminalData.ExamRecordId, cachFolder);

                var displayChannel = _cloudClientManager.Remedical.CreateDisplayChannel(terminalData, imageQuality, cachFolder);
                if (displayChannel != null)
                {
                    displayChannel.DownloadImageData(imageIndex, true);
                    var alsarenImageData = displayChannel.GetImageData(imageIndex);

                    var alsarenImage = AlsarenImage.FromBytes(alsarenImageData);
                    displayChannel.Dispose();
                    // Computed before drawing because the same value is appended to the image
                    // bytes and also set on PixelLength.
                    var lengthPerPxiel = GetLengthPerPxiel(alsarenImage);

                    // Gives back the annotated JPEG with the length appended, or the unmodified
                    // frame when there is nothing to draw or drawing fails.
                    var imageData = GetNewImageBuffer(terminalData.Id, imageIndex, alsarenImage.ImageData, alsarenImage.Width, alsarenImage.Height,lengthPerPxiel);
                    var remoteImageInfo1 = new AIDiagnosisImage(imageData, terminalData.ExamRecordId, terminalData.Id, imageIndex);
                    _localDataManager.Store(remoteImageInfo1);

                    imageInfo.Name = remoteImageInfo1.Id;
                    imageInfo.ImageBuffer = new ByteBuffer(imageData);
                    imageInfo.PixelLength = lengthPerPxiel;
                }
                else
                    Logger.WriteLineError($"create display channel failed by terminalData:{terminalData.Id}, image quality:{imageQuality.ToString()} ");
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Convert remote image from terminaldata id {terminalData.Id} failed: {ex}");
            }
            return imageInfo;
        }

        /// <summary>
        /// Divides the physical height of the Tissue region by the image height in pixels. For
        /// example, a region 4 high over a 400 px image gives 0.01. It falls back to 0.1 when there
        /// is no 2D visual, no Tissue coordinates, a height of zero or less, or an exception.
        /// </summary>
        private double GetLengthPerPxiel(AlsarenImage image)
        {
            //cm/px,診斷畫面的垂直長度與影像垂直方向之像素比
            var pixelValue = 0.1;
            Alsaren2DVisual alsaren2DVisual;
            try
            {
                // Only the first 2D visual in the image is considered.
                alsaren2DVisual = image.Visuals.FirstOrDefault(x => x is Alsaren2DVisual) as Alsaren2DVisual;

                if (alsaren2DVisual != null)
                {
                    var echoLogicalCoordinates = alsaren2DVisual.LogicalCoordinates;
                    if (echoLogicalCoordinates.Count > 0 && echoLogicalCoordinates.ContainsKey(AlsarenVisualAreaType.Tissue))
                    {
                        var echoLogicalCoordinate = echoLogicalCoordinates[AlsarenVisualAreaType.Tissue];
                        var region = echoLogicalCoordinate.Region;
                        var unit = echoLogicalCoordinate.XUnit;
                        var physicalLength = region.Height;
                        var imageHeight = image.Height;
                        if (imageHeight > 0)
                        {
                            pixelValue = physicalLength / imageHeight;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Alsaren.IUS.Common.Log.Logger.WriteLineError($"Get pxiel length failed: {ex}");
            }
            return pixelValue;
        }

        /// <summary>
        /// Draws boxes and numbers for the AI result whose Index equals imageIndex, on the exam
        /// data with this id found in the exam data manager's loaded ExamDatas. The output is the
        /// JPEG bytes followed by the 8 bytes of BitConverter.GetBytes(length). A missing id, exam
        /// data, result or AIDiagResult, or no drawn box, returns imageData unchanged.
        /// </summary>
        private byte[] GetNewImageBuffer(string examDataId, int imageIndex, byte[] imageData, int imageWidth, int imageHeight,double length)
        {
            byte[] newImageData = imageData;
            try
            {
                // tran byte[] to image
                if (!string.IsNullOrEmpty(examDataId))
                {
                    ExamData dataResult = _examDataManager.ExamDatas.FirstOrDefault(a => a.Id == examDataId);
                    if (dataResult != null && dataResult.AIDiagResults != null)
                    {
                        var aiDiagResult = dataResult.AIDiagResults.FirstOrDefault(a => a.Index == imageIndex);
                        if (aiDiagResult != null)
                        {
                            if (aiDiagResult.AIDiagResult != null)
                            {
                                var organResults = aiDiagResult.AIDiagResult.OrganDiagResults;
                                using (var ms = new MemoryStream(imageData))
                                {
                                    // Scales the decoded frame to the width and height taken from
                                    // AlsarenImage before anything is drawn on it.
                                    var newImageWithRectangle = new Bitmap(Bitmap.FromStream(ms), imageWidth, imageHeight);
                                    var graphics = Graphics.FromImage(newImageWithRectangle);
                                    // The pen and brush colours are set again for each lesion
                                    // before use.
                                    var font = new Font("Arial", 25);
                                    var brush = new SolidBrush(Color.Red);
                                    var pen = new Pen(Color.Red)
                                    {
                                        Width = 2f,
                                    };

                                    // Collects only the lesions whose box was actually drawn. Both
                                    // the numbering pass and the label placement work from this
                                    // list.
                                    var newAiRectInfo = new List<DetectedObjectInfo>();
                                    foreach (var organItem in organResults)
                                    {
                                        if (organItem == null)
                                            continue;

                                        foreach (var lesion in organItem.DetectedObjects)
                                        {
                                            // Lesions with a non-positive label, no box or no
                                            // descriptions are skipped.
                                            if (lesion.Label <= 0 || lesion.BondingBox == null || lesion.Descriptions == null || lesion.Descriptions.Count() <= 0)
                                                continue;

                                            // Labels above Atypical are drawn red and the rest
                                            // GreenYellow; the numbering pass uses the same rule.
                                            var temporaryColor = lesion.Label > EnumAIResult.Atypical ? Color.Red : Color.GreenYellow;
                                            pen.Color = temporaryColor;
                                            var vcloudRect = lesion.BondingBox;
                                            // A box is drawn only when there is a LesionSize
                                            // description whose JSON gives positive horizontal and
                                            // vertical pixel lengths. Box coordinates are
                                            // truncated to ints.
                                            var descriptionResult = lesion.Descriptions.FirstOrDefault(a => a.DescriptionType == EnumDescriptionType.LesionSize);
                                            if (descriptionResult != null)
                                            {
                                                // Malformed JSON throws here. The outer catch then
                                                // returns the original frame with nothing drawn on
                                                // it.
                                                var lesionSizeInfo = JsonConvert.DeserializeObject<AILesionSizeInfo>(descriptionResult.Description);
                                                if (lesionSizeInfo != null
                                                    && lesionSizeInfo.HorizontalLengthInPixel > 0
                                                    && lesionSizeInfo.VerticalLengthInPixel > 0)
                                                {
                                                    var x = (int)vcloudRect.Left;
                                                    var y = (int)vcloudRect.Top;
                                                    var width = (int)vcloudRect.Width;
                                                    var height = (int)vcloudRect.Height;
                                                    graphics.DrawRectangle(pen, new Rectangle(x, y, width, height));
                                                    newAiRectInfo.Add(lesion);
                                                }
                                            }
                                        }
                                    }

                                    // Numbers start at 1 in the order the boxes were drawn, so
                                    // label n belongs to the n-th box.
                                    int drawIndex = 1;

                                    foreach (var lesion in newAiRectInfo)
                                    {
                                        if (lesion.Label <= 0 || lesion.BondingBox == null || lesion.Descriptions == null || lesion.Descriptions.Count() <= 0)
                                            continue;

                                        var temporaryColor = lesion.Label > EnumAIResult.Atypical ? Color.Red : Color.GreenYellow;
                                        brush.Color = temporaryColor;
                                        // The label spot is checked against every drawn box,
                                        // including this lesion's own.
                                        var position = GetIndexPosition(newAiRectInfo, lesion.BondingBox,newImageWithRectangle.Width);
                                        graphics.DrawString(drawIndex.ToString(), font, brush, new PointF((float)position.Item1, (float)position.Item2));
                                        drawIndex++;
                                    }

                                    // A value above 1 means at least one label was drawn.
                                    // Otherwise the original bytes are returned rather than a
                                    // re-encoded copy.
                                    if (drawIndex > 1)
                                    {
                                        using (var tmpMs = new MemoryStream())
                                        {
                                            newImageWithRectangle.Save(tmpMs, ImageFormat.Jpeg);
                                            var tmpBuffer = tmpMs.ToArray();
                                            try
                                            {
                                                // Appends the 8-byte double after the JPEG data. For
                                                // example, a 50000-byte JPEG becomes 50008 bytes,
                                                // with the length in the last 8.
                                                var widthBuf = BitConverter.GetBytes(length);

                                                using (var resultMs = new MemoryStream(tmpBuffer.Length + widthBuf.Length))
                                                {
                                                    var tmpwriter = new StreamWriter(resultMs);
                                                    resultMs.Write(tmpBuffer, 0, tmpBuffer.Length);
                                                    resultMs.Write(widthBuf, 0, widthBuf.Length);
                                                    newImageData = resultMs.ToArray();
                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                                // If appending fails, the annotated JPEG is returned
                                                // without the trailing length.
                                                newImageData = tmpBuffer;
                                                Alsaren.IUS.Common.Log.Logger.WriteLineError($"Write pixel length in image fail,{ex}");
                                            }
                                        }
                                    }

                                    graphics.Dispose();
                                    newImageWithRectangle.Dispose();
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Alsaren.IUS.Common.Log.Logger.WriteLineError($"AI image draw rectangle fail,{ex}");
            }
            return newImageData;
        }

        /// <summary>
        /// Picks the top-left point of a label by trying candidates in order and taking the first
        /// that lies in no drawn box: left of the box at its top, left at its bottom, then right of
        /// the box at its top and bottom. For Left 100, Top 50, Width 60, Height 40 the candidates
        /// are (70,45), (70,60), (170,45), (170,60). If the left x would be 0 or less, only the
        /// right side is tried. If no candidate is free, the label goes 30 px left of the box,
        /// clamped to 1.
        /// </summary>
        private Tuple<double,double> GetIndexPosition(List<DetectedObjectInfo> newAiRectInfo, VcloudRectangle rect, int imageWidth)
        {
            var tempLeft = (int)(rect.Left - 30);
            // The top is clamped to at least 1 so the label never starts above the image.
            var tempTop = (int)Math.Max(rect.Top - 5, 1);
            if (tempLeft > 0)
            {
                if (CheckPosition(new Point(tempLeft, tempTop), newAiRectInfo))
                    return new Tuple<double, double>(tempLeft, tempTop);
                tempTop = (int)Math.Max(rect.Top + rect.Height - 30, 1);
                if (CheckPosition(new Point(tempLeft, tempTop), newAiRectInfo))
                    return new Tuple<double, double>(tempLeft, tempTop);

                tempLeft = (int)(rect.Left + rect.Width + 10);
                // If 10 px past the box would be beyond the image width, the label sits at the
                // box's right edge. For width 500 and a right edge at 495, 505 > 500 gives x 495.
                tempLeft = tempLeft > imageWidth ? (int)(rect.Left + rect.Width) : tempLeft;
                tempTop = (int)Math.Max(rect.Top - 5, 1);
                if (CheckPosition(new Point(tempLeft, tempTop), newAiRectInfo))
                    return new Tuple<double, double>(tempLeft, tempTop);
                tempTop = (int)Math.Max(rect.Top + rect.Height - 30, 1);
                if (CheckPosition(new Point(tempLeft, tempTop), newAiRectInfo))
                    return new Tuple<double, double>(tempLeft, tempTop);
            }
            else
            {
                tempLeft = (int)(rect.Left + rect.Width + 10);
                tempLeft = tempLeft > imageWidth ? (int)(rect.Left + rect.Width) : tempLeft;
                tempTop = (int)Math.Max(rect.Top - 5, 1);
                if (CheckPosition(new Point(tempLeft, tempTop), newAiRectInfo))
                    return new Tuple<double, double>(tempLeft, tempTop);
                tempTop = (int)Math.Max(rect.Top + rect.Height - 30, 1);
                if (CheckPosition(new Point(tempLeft, tempTop), newAiRectInfo))
                    return new Tuple<double, double>(tempLeft, tempTop);
            }

            tempLeft = (int)Math.Max(rect.Left - 30, 1);
            tempTop = (int)Math.Max(rect.Top - 5, 1);
            return new Tuple<double, double>(tempLeft, tempTop);
        }

        /// <summary>
        /// Edges count as inside, and a null box counts as outside. Only the label's anchor point
        /// is tested, not the area its text covers.
        /// </summary>
        private bool IsInRect(VcloudRectangle bondingBox, Point point)
        {
            if (bondingBox == null)
                return false;

            var left = bondingBox.Left;
            var width = bondingBox.Width;
            var top = bondingBox.Top;
            var height = bondingBox.Height;
            return point.X >= left && point.X <= left + width && point.Y >= top && point.Y <= top + height;
        }

        /// <summary>
        /// Returns true when the point lies in none of the boxes, which includes an empty list.
        /// </summary>
        private bool CheckPosition(Point position, List<DetectedObjectInfo> newAiRectInfo)
        {
            foreach (var item in newAiRectInfo)
            {
                var rect = item.BondingBox;
                if (IsInRect(rect, position))
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Same steps as the synchronous remote path, but the channel comes from
        /// CreateDisplayChannelAsync and frame 0 is always used. The download and decode steps
        /// after that call run synchronously.
        /// </summary>
        private async Task<ImageInfo> CreateReportImageAsync(ExamData terminalData, ImageQuality imageQuality)
        {
            var imageInfo = new ImageInfo
            {
                ExamDataId = terminalData.Id,
                Name = terminalData.Id,
                Type = ImageType.Remote,
            };

            // Convert TerminalData to RemoteImage
            var remoteImageInfo = _localDataManager.Get<RemoteImage>($"{terminalData.ExamRecordId}|{terminalData.Id}");

            if (remoteImageInfo == null)
            {
                try
                {
                    var platformManager = AppManager.Instance.GetManager<IPlatformManager>();
                    var examDataManager = AppManager.Instance.GetManager<IExamDataManager>();
                    var cachFolder = Path.Combine(platformManager.AccountIdFolder, ReportStorage.ReportFolder, ReportStorage.RemoteCahcheFolder);
                    examDataManager.SyncExamDataCache(terminalData.ExamRecordId, cachFolder);

                    var displayChannel = await _cloudClientManager.Remedical.CreateDisplayChannelAsync(terminalData, imageQuality, cachFolder);
                    if (displayChannel != null)
                    {
                        displayChannel.DownloadImageData(0, true);
                        var alsarenImageData = displayChannel.GetImageData(0);

                        var alsarenImage = AlsarenImage.FromBytes(alsarenImageData);
                        displayChannel.Dispose();

                        remoteImageInfo = new RemoteImage
                        {
                            TerminalDataId = terminalData.Id,
                            TerminalRecordId = terminalData.ExamRecordId,
                            ImageBytes = alsarenImage.ImageData
                        };

                         _localDataManager.Store(remoteImageInfo);
                        imageInfo.ImageBuffer = new ByteBuffer(alsarenImage.ImageData);
                    }
                    else
                        Logger.WriteLineError($"create display channel failed by terminalData:{terminalData.Id}, image quality:{imageQuality.ToString()} ");
                }
                catch (Exception ex)
                {
                    Logger.WriteLineError($"Convert remote image from terminaldata id {terminalData.Id} failed: {ex}");
                }
            }
            else
            {
                imageInfo.ImageBuffer = new ByteBuffer(remoteImageInfo.ImageBytes);
            }
           
            return imageInfo;
        }

        /// <summary>
        /// A missing parameter gives ImageQuality.Low. Otherwise a value of "Quality" casts 0 and
        /// any other value casts 1.
        /// </summary>
        private ImageQuality GetImageQuality()
        {
            var imageQuality = ImageQuality.Low;
            var param = _systemManager.GetParameter<EnumStringParameter>("ImageProcessingPriorType");
            if (param != null)
                imageQuality = (ImageQuality)(param.Value == "Quality" ? 0 : 1);
            return imageQuality;
        }
    }
}
