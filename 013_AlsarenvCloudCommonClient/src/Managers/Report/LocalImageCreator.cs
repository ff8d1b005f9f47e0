/*
 * Builds the images that go into exam reports from terminal exam data. The AI report path syncs
 * the exam data cache into a report folder, downloads one frame through a display channel and
 * works out a length per pixel from the image's visuals, stored measure info or DICOM-style tags
 * in the VID extended data. It then draws the AI lesion contour and measurement markers onto that
 * frame with SkiaSharp and stores the result locally. The plain report path returns frame 0,
 * reusing a RemoteImage cached in the local data manager when one exists and storing a new one
 * after a download otherwise. Every stage logs and swallows its own exceptions, so callers get an
 * ImageInfo instead of an error.
 */
using System;
using System.Globalization;
using System.IO;
using System.Collections.Generic;
using Alsaren.IUS.Common;
using Alsaren.IUS.Common.IO;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Local;
using Alsaren.vCloud.Common.Client.Managers.vCloudClient;
using Alsaren.vCloud.Common.Client.Managers.vCloudClient.Display;
using Alsaren.vCloud.Common.Vid2;
using Alsaren.vCloud.Report.Shared.Models;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Protocol.Infrastructures.AIDiagnosis;
using Alsaren.IUS.Common.Interfaces;
using System.Linq;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Vid2.Visuals;
using SkiaSharp;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Alsaren.vCloud.Protocol.Infrastructures.CommonClass;


namespace Alsaren.vCloud.Common.Client.Managers.Report
{
    /// <summary>
    /// Builds report images and holds the helpers that compute pixel length and annotate AI
    /// findings; most callers use the lazily created Instance.
    /// </summary>
    public class LocalImageCreator
    {
        /// <summary>
        /// Group/element pairs looked up in VID extended data. They are matched by Group and
        /// Element only, so these instances never need to be equal to the stored keys.
        /// </summary>
        private static readonly VidTag DicomTagPixelSpacing = new VidTag("0028", "0030");
        private static readonly VidTag DicomTagPhysicalDeltaY = new VidTag("0018", "602E");
        private static readonly VidTag DicomTagPhysicalDeltaX = new VidTag("0018", "602C");
        private static readonly VidTag DicomTagPhysicalUnitsX = new VidTag("0018", "6024");
        private static readonly VidTag DicomTagPhysicalUnitsY = new VidTag("0018", "6026");

        /// <summary>
        /// Resolved once in the constructor and used for the lifetime of the object: local storage
        /// of AI images, RemoteImage and measure info, the list of exam data with AI results, and
        /// the remote display channel factory.
        /// </summary>
        readonly ILocalDataManager _localDataManager;
        readonly IvCloudClientManager _cloudClientManager;
        readonly IExamDataManager _examDataManager;


        public static ExamData ExamData { get; set; }
        static LocalImageCreator _instance;

        /// <summary>
        /// Created on first access. Because the constructor resolves its managers at that moment,
        /// AppManager must already provide all three managers before Instance is first read.
        /// </summary>
        public static LocalImageCreator Instance
        {
            get
            {
                return _instance ?? (_instance = new LocalImageCreator());
            }
        }
        /// <summary>
        /// Takes no arguments and pulls its dependencies from AppManager, so any number of
        /// instances can exist, each holding its own references to the same managers.
        /// </summary>
        public LocalImageCreator()
        {
            _localDataManager = AppManager.Instance.GetManager<ILocalDataManager>();
            _examDataManager = AppManager.Instance.GetManager<IExamDataManager>();
            _cloudClientManager = AppManager.Instance.GetManager<IvCloudClientManager>();
        }

        /// <summary>
        /// 获取AI报告所需的图片
        /// </summary>
        /// <param name="terminalData"></param>
        /// <param name="imageIndexList"></param>
        /// <returns></returns>
        public List<ImageInfo> GetRemoteImagesForAIReport(ExamData terminalData, IEnumerable<int> imageIndexList, string examRecordId)
        {
            // Produces one ImageInfo per index, in the order given, all for the same terminal
            // data. A failed download appears as an entry with DownLoadFail set and does not stop
            // the loop, because CreateReportImageForAIReport catches errors inside its download
            // and drawing steps.
            List<ImageInfo> imageInfos = new List<ImageInfo>();
            foreach (int imageIndex in imageIndexList)
            {
                ImageInfo imageInfo = CreateReportImageForAIReport(terminalData, imageIndex, examRecordId);
                imageInfos.Add(imageInfo);
            }

            return imageInfos;
        }

        /// <summary>
        /// Awaits each exam data in turn rather than in parallel, so the result keeps the input
        /// order and has exactly one entry per exam data. Entries whose download failed carry no
        /// ImageBuffer.
        /// </summary>
        public async System.Threading.Tasks.Task<IList<ImageInfo>> GetRemoteImagesAsync(IEnumerable<ExamData> examDatas)
        {
            List<ImageInfo> images = new List<ImageInfo>();
            foreach (var terminalData in examDatas)
            {
                // 从缓存的显示通道中获取传递过来的图片
                var image = await CreateReportImageAsync(terminalData);
                images.Add(image);
            }
            return images;
        }

        /// <summary>
        /// 生成AI报告所需的图片
        /// </summary>
        /// <param name="terminalData"></param>
        /// <param name="imageIndex"></param>
        /// <returns></returns>
        ImageInfo CreateReportImageForAIReport(ExamData terminalData, int imageIndex, string examRecordId)
        {
            // Name starts as the terminal data id. It is replaced by the stored AI image id only
            // on success, so a failed entry is still tied to its exam data.
            ImageInfo imageInfo = new ImageInfo
            {
                ExamDataId = terminalData.Id,
                Name = terminalData.Id,
                Type = ImageType.Remote
            };
            try
            {
                IPlatformManager platformManager = AppManager.Instance.GetManager<IPlatformManager>();
                IExamDataManager examDataManager = AppManager.Instance.GetManager<IExamDataManager>();

                // The cache folder is
                // AccountIdFolder/ExamRecords/examRecordId/ReportFolder/RemoteCahcheFolder, keyed
                // by the examRecordId argument. The sync call below uses
                // terminalData.ExamRecordId, and the display channel then reads from this same
                // folder.
                string cacheFolder = Path.Combine(new string[] { platformManager.AccountIdFolder, "ExamRecords", examRecordId, ReportStorage.ReportFolder, ReportStorage.RemoteCahcheFolder });
                examDataManager.SyncExamDataCache(terminalData.ExamRecordId, cacheFolder);

                // A null channel is only logged further down. In that case the returned info has
                // no buffer and DownLoadFail left unset.
                var returnDisplayChannel = _cloudClientManager.Remedical.CreateDisplayChannel(terminalData, cacheFolder);
                if (returnDisplayChannel != null)
                {
                    // The frame must be downloaded before GetImageData can return its bytes for
                    // the same index.
                    returnDisplayChannel.DownloadImageData(imageIndex, true);

                    var alsarenImage = AlsarenImage.FromBytes(returnDisplayChannel.GetImageData(imageIndex));
                    // An image with no pixel bytes is reported as a download failure right away,
                    // with no drawing and no storing.
                    if (alsarenImage == null || alsarenImage.ImageData == null || alsarenImage.ImageData.Length == 0)
                    {
                        imageInfo.DownLoadFail = true;
                        return imageInfo;
                    }

                    // Default length per pixel, used whenever none of the sources below gives a
                    // value. The source is chosen in this order: visuals for Alsaren images, then
                    // saved measure info, then tags in the channel's extended data.
                    var pixelLength = 0.1d;
                    if (terminalData.IsAlsarenImage)
                    {
                        pixelLength = GetLengthPerPxiel(alsarenImage);
                    }
                    else
                    {
                        var measureInfo = _localDataManager.Get<LocalDisplayPluginMeasureInfo>(terminalData.Id);
                        if (measureInfo != null)
                        {
                            // Stored measure info is divided by 10, the same scaling
                            // GetPixelSpacingForVidExamData applies to tag values. For example,
                            // PhysicalDeltaX 0.5 gives 0.05.
                            pixelLength = measureInfo.PhysicalDeltaX / 10.0;
                        }
                        else
                        {
                            var vidFromAlsarenDisplayChannel = new VidFromAlsarenDisplayChannel(returnDisplayChannel);
                            if (vidFromAlsarenDisplayChannel != null)
                            {
                                pixelLength = GetPixelSpacingForVidExamData(vidFromAlsarenDisplayChannel.ExtendedData);
                            }
                        }
                    }
                    // Disposed only after both the image bytes and the extended data needed for
                    // the pixel length have been read from the channel.
                    returnDisplayChannel.Dispose();
                    // Annotates the frame with the AI findings for this exam data and index. When
                    // nothing can be drawn, the original bytes come back unchanged.
                    var newAIImageBuffer = GetNewImageBuffer(terminalData.Id, imageIndex, alsarenImage.ImageData, alsarenImage.Width, alsarenImage.Height);

                    // The stored AI image carries the possibly annotated bytes together with the
                    // pixel length, keyed by exam record, terminal data id and index.
                    var aiImage = new AIDiagnosisImage(newAIImageBuffer, terminalData.ExamRecordId, terminalData.Id, imageIndex)
                    {
                        PixelLength = pixelLength,
                    };

                    // 将图像缓存到本地数据库 
                    _localDataManager.Store(aiImage);

                    imageInfo.Name = aiImage.Id;
                    imageInfo.ImageBuffer = new ByteBuffer(newAIImageBuffer);
                    imageInfo.PixelLength = pixelLength;
                }
                else
                {
                    Logger.WriteLineError("create display channel failed by terminalData:" + terminalData.Id);
                }
            }
            catch (Exception ex)
            {
                // 出现异常需要记录下来，以便定位问题
                Logger.WriteLineError($"Convert remote image from terminaldata id {terminalData.Id} failed: {ex}");
                // Any exception in the sync, download, tag parsing or drawing steps lands here.
                // The caller then sees DownLoadFail rather than an exception.
                imageInfo.DownLoadFail = true;
            }
            return imageInfo;
        }

        /// <summary>
        /// Returns a length per pixel from VID extended data. A Pixel Spacing tag is read first;
        /// without it, the Physical Delta tags are read. X is preferred over Y, the chosen value is
        /// divided by 10, and the fallback is 0.1. For example, Pixel Spacing "0.08\0.09" gives X =
        /// 0.08, so the result is 0.008.
        /// </summary>
        private double GetPixelSpacingForVidExamData(byte[] extendedDatabytes)
        {
            var vidExtendedData = VidExtendedData.FromBytes(extendedDatabytes);
            if (vidExtendedData != null)
            {
                var pixelSpacing = new PixelSpacing();
                var pixelSpacingVidValue = GetVidValueByTag(DicomTagPixelSpacing, vidExtendedData);
                if (pixelSpacingVidValue != null)
                {
                    // The spacing is a backslash-separated string with X first and Y second.
                    // Parsing uses the invariant culture so a dot is the decimal separator
                    // whatever the machine locale is.
                    var pixelSpacingStr = pixelSpacingVidValue.GetValue().ToString();
                    var arr = pixelSpacingStr.Split('\\');
                    // A value with only one part is skipped. Both deltas then keep the values a
                    // new PixelSpacing starts with, and the checks below decide the result.
                    if (arr.Length > 1)
                    {
                        double X;
                        if (double.TryParse(arr[0], NumberStyles.Float, CultureInfo.InvariantCulture, out X))
                        {
                            pixelSpacing.PhysicalDeltaX = X;
                        }
                        double Y;
                        if (double.TryParse(arr[1], NumberStyles.Float, CultureInfo.InvariantCulture, out Y))
                        {
                            pixelSpacing.PhysicalDeltaY = Y;
                        }
                    }
                }
                else
                {
                    // When the delta or units tags are missing, each helper returns 1. That gives
                    // 1 / 10 = 0.1, the same value as the final fallback.
                    pixelSpacing.PhysicalDeltaX = GetPhysicalDeltaX(vidExtendedData);
                    pixelSpacing.PhysicalDeltaY = GetPhysicalDeltaY(vidExtendedData);
                }

                // Only a positive delta is used. A zero or negative X falls through to Y, and a
                // non-positive Y falls through to 0.1.
                if (pixelSpacing.PhysicalDeltaX > 0)
                {
                    return pixelSpacing.PhysicalDeltaX / 10.0;
                }

                if (pixelSpacing.PhysicalDeltaY > 0)
                {
                    return pixelSpacing.PhysicalDeltaY / 10.0;
                }
            }

            return 0.1;
        }

        /// <summary>
        /// Finds a value by comparing Group and Element against the stored keys. It returns null
        /// when the Data dictionary is null or no key matches, so callers only need a null check.
        /// </summary>
        private IVidValue GetVidValueByTag(VidTag vidTag, VidExtendedData extendedData)
        {
            IVidValue vidValue = null;

            var tag = extendedData.Data?.Keys.FirstOrDefault(v => v.Group == vidTag.Group && v.Element == vidTag.Element);
            if (tag != null && extendedData.Data.TryGetValue(tag, out vidValue))
            {
                return vidValue;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Returns the raw Physical Delta X times 10, but only when the X units tag is present and
        /// equals 3 and the product is positive; otherwise it returns 1. For example, a delta of
        /// 0.02 gives 0.2 here, and the caller's division by 10 brings it back to 0.02.
        /// </summary>
        private double GetPhysicalDeltaX(VidExtendedData extendedData)
        {
            var physicalDeltaXVidValue = GetVidValueByTag(DicomTagPhysicalDeltaX, extendedData);
            if (physicalDeltaXVidValue != null)
            {
                var physicalUnitsXVidValue = GetVidValueByTag(DicomTagPhysicalUnitsX, extendedData);
                // Convert.ToInt16 throws on a units value that is not an integer string. That
                // exception is not caught in this chain, so it reaches the catch in
                // CreateReportImageForAIReport.
                if (physicalUnitsXVidValue != null && Convert.ToInt16(physicalUnitsXVidValue.GetValue().ToString()) == 3)
                {
                    var physicalDeltaX = Convert.ToDouble(physicalDeltaXVidValue.GetValue(), CultureInfo.InvariantCulture) * 10;
                    {
                        if (physicalDeltaX > 0)
                        {
                            return physicalDeltaX;
                        }
                    }
                }
            }

            return 1;
        }

        /// <summary>
        /// Same rule as GetPhysicalDeltaX for the Y tags, except that the product is returned
        /// without a positive check. A non-positive result is then rejected by the caller, which
        /// returns 0.1.
        /// </summary>
        private double GetPhysicalDeltaY(VidExtendedData extendedData)
        {
            var physicalDeltaYVidValue = GetVidValueByTag(DicomTagPhysicalDeltaY, extendedData);
            if (physicalDeltaYVidValue != null)
            {
                var physicalUnitsYVidValue = GetVidValueByTag(DicomTagPhysicalUnitsY, extendedData);
                if (physicalUnitsYVidValue != null && Convert.ToInt16(physicalUnitsYVidValue.GetValue().ToString()) == 3)
                {
                    return Convert.ToDouble(physicalDeltaYVidValue.GetValue(), CultureInfo.InvariantCulture) * 10;
                }
            }

            return 1;
        }


        /// <summary>
        /// Computes a length per pixel for Alsaren images as the WholeImage region height of the
        /// first Alsaren2DVisual divided by the image's pixel height. It keeps 0.1 when there is no
        /// such visual, no WholeImage area, or a zero height, and also when reading the visuals
        /// throws.
        /// </summary>
        private double GetLengthPerPxiel(AlsarenImage image)
        {
            double lengthPerPixel = 0.1;
            try
            {
                var alsaren2DVisual = image.Visuals.FirstOrDefault(x => x is Alsaren2DVisual) as Alsaren2DVisual;
                if (alsaren2DVisual != null)
                {
                    var logicalCoordinates = alsaren2DVisual.LogicalCoordinates;
                    if (logicalCoordinates.Count > 0 && logicalCoordinates.ContainsKey(AlsarenVisualAreaType.WholeImage))
                    {
                        var visualRect = logicalCoordinates[AlsarenVisualAreaType.WholeImage];
                        // 二维图像, 纵方向单位采样长度
                        var y = visualRect.Region.Height;
                        var height = image.Height;
                        if (height > 0)
                        {
                            lengthPerPixel = y / height;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Get pxiel length failed: {ex}");
            }

            return lengthPerPixel;
        }


        /// <summary>
        /// 获取新的图片缓冲区，包含矩形框
        /// </summary>
        /// <param name="examDataId"></param>
        /// <param name="imageIndex"></param>
        /// <param name="imageData"></param>
        /// <param name="imageWidth"></param>
        /// <param name="imageHeight"></param>
        /// <returns>加过矩形框的图片</returns>
        /// <param name="widthPixelScale">宽度方向图片缩放比例</param>
        /// <param name="heightPixelScale">高度方向图片缩放比例</param>
        public byte[] GetNewImageBuffer(
            string examDataId,
            int imageIndex,
            byte[] imageData,
            int imageWidth,
            int imageHeight,
            float widthPixelScale = 1.0f,
            float heightPixelScale = 1.0f)
        {
            // Starts as the input bytes, so every early return, and any exception caught below,
            // hands back the original image unchanged.
            byte[] newImageBuffer = imageData;
            try
            {
                if (!string.IsNullOrEmpty(examDataId))
                {
                    // The AI results come from the exam data list held by the exam data manager,
                    // looked up by id. That list, not the caller, decides what gets drawn.
                    var examData = _examDataManager.ExamDatas.FirstOrDefault(a => a.Id == examDataId);
                    if (examData != null && examData.AIDiagResults != null)
                    {
                        var aiImage = examData.AIDiagResults.FirstOrDefault(a => a.Index == imageIndex);
                        if (aiImage != null && aiImage.AIDiagResult != null)
                        {
                            var diagResults = aiImage.AIDiagResult.OrganDiagResults;
                            // All() is true for empty collections. An empty result list, or one
                            // where every object is labelled AILabelEnum.背景层, therefore skips
                            // drawing altogether.
                            if (diagResults.All(a => a.DetectedObjects.All(x => x.Label == AILabelEnum.背景层)))
                            {
                                return newImageBuffer;
                            }
                            // 绘制矩形框
                            using (var surface = SKSurface.Create(new SKImageInfo(imageWidth, imageHeight)))
                            {
                                var canvas = surface.Canvas;
                                using (var sKBitmap = SKBitmap.Decode(imageData))
                                {
                                    canvas.DrawBitmap(sKBitmap, SKRect.Create(imageWidth, imageHeight));
                                    // Marker sizes scale with the source bitmap height, using 160
                                    // pixels as the base. For example, height 640 gives ratio 4,
                                    // an index text size of 24, a contour dot width of about 2.67
                                    // and a length dot width of 1.6.
                                    double ratio = sKBitmap.Height / 160.0;

                                    int indexSize = Convert.ToInt32(Math.Round(ratio * 6));
                                    // The two lists grow together: each object added to
                                    // newAiRectInfo has its label anchor at the same position in
                                    // points. The numbering loop below depends on that pairing.
                                    List<DetectedObjectInfo> newAiRectInfo = new List<DetectedObjectInfo>();
                                    List<SKPoint> points = new List<SKPoint>();
                                    using (SKPaint sKPaint = new SKPaint
                                    {
                                        StrokeWidth = (float)ratio / 1.5f,
                                        Color = SKColors.Orange,
                                        Style = SKPaintStyle.Fill
                                    })
                                    {
                                        for (int i = 0; i < diagResults.Count(); i++)
                                        {
                                            var diagResult = diagResults.ElementAt(i);
                                            if (diagResult != null)
                                            {
                                                foreach (var detectObj in diagResult.DetectedObjects)
                                                {
                                                    // Only objects labelled above AILabelEnum.背景层 that
                                                    // have a bounding box and at least one description
                                                    // are drawn. Labels above 3 are drawn in orange and
                                                    // the rest in lime.
                                                    if (detectObj.Label > AILabelEnum.背景层 && detectObj.BondingBox != null && detectObj.Descriptions != null && detectObj.Descriptions.Count() > 0)
                                                    {
                                                        SKColor color = (int)detectObj.Label > 3 ? SKColors.Orange : SKColors.Lime;
                                                        sKPaint.Color = color;
                                                        var rect = detectObj.BondingBox;
                                                        var diagDescriptionInfo = detectObj.Descriptions.FirstOrDefault(a => a.DescriptionType == Alsaren.vCloud.Protocol.Infrastructures.EnumDescriptionType.Diagnosis);
                                                        if (diagDescriptionInfo != null)
                                                        {
                                                            // The Diagnosis description is parsed as lesion size
                                                            // JSON. An object is drawn only when both its
                                                            // horizontal and vertical pixel lengths are
                                                            // positive.
                                                            var lesionSizeInfo = JsonConvert.DeserializeObject<AILesionSizeInfo>(diagDescriptionInfo.Description);
                                                            if (lesionSizeInfo != null && lesionSizeInfo.HorizontalLengthInPixel > 0 && lesionSizeInfo.VerticalLengthInPixel > 0)
                                                            {
                                                                List<SKPoint> arrowPoints = new List<SKPoint>();
                                                                var j = 0;
                                                                SKPoint point = new SKPoint(-1, -1);
                                                                // Every 10th contour point is kept as a dot,
                                                                // starting with the first. The point with the
                                                                // smallest X among them becomes the label anchor.
                                                                // The (-1,-1) value marks "not set yet", so it stays
                                                                // in place only if the contour is empty.
                                                                foreach (var item in detectObj.Contor)
                                                                {
                                                                    if (j % 10 == 0)
                                                                    {
                                                                        var currentPoint = new SKPoint(
                                                                        item.X * widthPixelScale,
                                                                        item.Y * heightPixelScale);
                                                                        arrowPoints.Add(currentPoint);
                                                                        if ((point.X < 0 && point.Y < 0) || point.X > currentPoint.X)
                                                                        {
                                                                            point = currentPoint;
                                                                        }
                                                                    }
                                                                    j++;
                                                                }
                                                                points.Add(point);
                                                                canvas.DrawPoints(SKPointMode.Points, arrowPoints.ToArray(), sKPaint);


                                                                List<SKPoint> pointArray = new List<SKPoint>();
                                                                foreach (var description in detectObj.Descriptions)
                                                                {
                                                                    // Collects endpoints from LesionSize descriptions in
                                                                    // JSON order. Keys containing "Pixel" are skipped.
                                                                    // For each remaining entry, the first value under
                                                                    // its first child is X and the first value under its
                                                                    // second child is Y.
                                                                    if (description.DescriptionType.ToString() == "LesionSize")
                                                                    {
                                                                        var arr = JObject.Parse(description.Description);
                                                                        foreach (var token in arr)
                                                                        {
                                                                            if (token.Key.Contains("Pixel"))
                                                                            {
                                                                                continue;
                                                                            }
                                                                            var pointX = Convert.ToInt32(token.Value.First.First);
                                                                            var pointY = Convert.ToInt32(token.Value.First.Next.First);
                                                                            pointArray.Add(new SKPoint(pointX, pointY));
                                                                        }
                                                                    }
                                                                }

                                                                // Draws two measured lengths, from endpoint pair 0–1
                                                                // and pair 2–3, so at least four endpoints are
                                                                // needed. With fewer, the indexer throws, the outer
                                                                // catch logs it, and the original image is returned.
                                                                for (int m = 0; m < 2; m++)
                                                                {
                                                                    float xDistance = pointArray[m * 2].X * widthPixelScale - pointArray[m * 2 + 1].X * widthPixelScale;
                                                                    float yDistance = pointArray[m * 2].Y * heightPixelScale - pointArray[m * 2 + 1].Y * heightPixelScale;
                                                                    // Dots are placed every 10 pixels, starting at the
                                                                    // second endpoint and moving toward the first along
                                                                    // the unit direction. For example, first (30,40) and
                                                                    // second (0,0) give distance 50 and dots at (0,0),
                                                                    // (6,8), (12,16), (18,24) and (24,32).
                                                                    double distance = Math.Sqrt(Math.Pow(xDistance, 2) + Math.Pow(yDistance, 2));
                                                                    float xCompomonent = (float)(xDistance / distance);
                                                                    float yCompomonent = (float)(yDistance / distance);
                                                                    List<SKPoint> lengthPionts = new List<SKPoint>();
                                                                    for (int pixelOffset = 0; pixelOffset < distance; pixelOffset = pixelOffset + 10)
                                                                    {
                                                                        SKPoint lengthPiont = new SKPoint(pointArray[m * 2 + 1].X * widthPixelScale + xCompomonent * pixelOffset, pointArray[m * 2 + 1].Y * heightPixelScale + yCompomonent * pixelOffset);
                                                                        lengthPionts.Add(lengthPiont);
                                                                    }
                                                                    var lengthPaint = new SKPaint
                                                                    {
                                                                        StrokeWidth = (float)ratio / 2.5f,
                                                                        Color = color,
                                                                        Style = SKPaintStyle.Fill
                                                                    };
                                                                    canvas.DrawPoints(SKPointMode.Points, lengthPionts.ToArray(), lengthPaint);
                                                                    // Each endpoint gets a small cross of two 10-pixel
                                                                    // strokes, ±5 around it horizontally and vertically,
                                                                    // in the lesion colour.
                                                                    canvas.DrawLine(
                                                                        new SKPoint(pointArray[m * 2].X * widthPixelScale - 5, pointArray[m * 2].Y * heightPixelScale),
                                                                        new SKPoint(pointArray[m * 2].X * widthPixelScale + 5, pointArray[m * 2].Y * heightPixelScale),
                                                                        lengthPaint);
                                                                    canvas.DrawLine(
                                                                        new SKPoint(pointArray[m * 2].X * widthPixelScale, pointArray[m * 2].Y * heightPixelScale - 5),
                                                                        new SKPoint(pointArray[m * 2].X * widthPixelScale, pointArray[m * 2].Y * heightPixelScale + 5),
                                                                        lengthPaint);
                                                                    canvas.DrawLine(
                                                                        new SKPoint(pointArray[m * 2 + 1].X * widthPixelScale - 5, pointArray[m * 2 + 1].Y * heightPixelScale),
                                                                        new SKPoint(pointArray[m * 2 + 1].X * widthPixelScale + 5, pointArray[m * 2 + 1].Y * heightPixelScale),
                                                                        lengthPaint);
                                                                    canvas.DrawLine(
                                                                        new SKPoint(pointArray[m * 2 + 1].X * widthPixelScale, pointArray[m * 2 + 1].Y * heightPixelScale - 5),
                                                                        new SKPoint(pointArray[m * 2 + 1].X * widthPixelScale, pointArray[m * 2 + 1].Y * heightPixelScale + 5),
                                                                        lengthPaint);
                                                                }
                                                                // The object is recorded only after its contour and
                                                                // lengths were drawn, so objects without usable
                                                                // lesion sizes get no number.
                                                                newAiRectInfo.Add(detectObj);
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    using (SKPaint sKPaint = new SKPaint())
                                    {
                                        sKPaint.Color = SKColors.Orange;
                                        sKPaint.StrokeWidth = (float)ratio;
                                        sKPaint.TextSize = indexSize;
                                        sKPaint.IsLinearText = true;
                                        sKPaint.IsAntialias = true;
                                        // Numbers the drawn objects from 1 in the order they were
                                        // drawn. Each number sits 25 pixels left of that object's
                                        // leftmost sampled contour point, in the same colour rule
                                        // as its outline.
                                        var index = 1;
                                        foreach (var obj in newAiRectInfo)
                                        {
                                            if (obj.Label > AILabelEnum.背景层 && obj.BondingBox != null && obj.Descriptions != null && obj.Descriptions.Count() > 0)
                                            {
                                                SKColor color = (int)obj.Label > 3 ? SKColors.Orange : SKColors.Lime;
                                                sKPaint.Color = color;
                                                SKPoint textPoint = new SKPoint(points[index - 1].X - 25, points[index - 1].Y);
                                                canvas.DrawText(index.ToString(), textPoint, sKPaint);
                                                index++;
                                            }
                                        }
                                        // The canvas is encoded only if at least one number was
                                        // drawn. Otherwise the original bytes are kept, even when
                                        // some dots were already painted on the surface.
                                        if (index > 1)
                                        {
                                            newImageBuffer = surface.Snapshot().Encode().ToArray();
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError("AI image draw rectangle fail," + ex.ToString());
            }
            return newImageBuffer;
        }

        /// <summary>
        /// Picks a label position for a rectangle by trying, in order, the top-left, bottom-left,
        /// top-right and bottom-right spots. The first spot that is not inside any listed bounding
        /// box wins. Left spots are skipped when the left offset would be at or below 0, right
        /// spots pull back to the box edge when they would pass imageWidth, and the top-left spot
        /// clamped to at least 1 is the last resort.
        /// </summary>
        SKPoint GetIndexPosition(List<DetectedObjectInfo> newAiRectInfo, VcloudRectangle rect, int imageWidth, double sizeRate)
        {
            // 从左上角开始计算
            int x = (int)(rect.Left - 10 * sizeRate);
            int y = (int)Math.Max(rect.Top + 20, 1);

            if (x > 0)
            {
                if (CheckPosition(new SKPoint(x, y), newAiRectInfo))
                {
                    return new SKPoint(x, y);
                }

                // 左下角
                y = (int)Math.Max(rect.Top + rect.Height, 1);
                if (CheckPosition(new SKPoint(x, y), newAiRectInfo))
                {
                    return new SKPoint(x, y);
                }
                // 右上
                x = (int)(rect.Left + rect.Width + 10);
                if (x > imageWidth)
                {
                    x = (int)(rect.Left + rect.Width);
                }
                y = (int)Math.Max(rect.Top + 20, 1);
                if (CheckPosition(new SKPoint(x, y), newAiRectInfo))
                {
                    return new SKPoint(x, y);
                }
                // 右下
                y = (int)Math.Max(rect.Top + rect.Height, 1);
                if (CheckPosition(new SKPoint(x, y), newAiRectInfo))
                {
                    return new SKPoint(x, y);
                }

            }
            else
            {

                // 右上
                x = (int)(rect.Left + rect.Width + 10);
                if (x > imageWidth)
                {
                    x = (int)(rect.Left + rect.Width);
                }
                y = (int)Math.Max(rect.Top + 20, 1);
                if (CheckPosition(new SKPoint(x, y), newAiRectInfo))
                {
                    return new SKPoint(x, y);
                }
                // 右下
                y = (int)Math.Max(rect.Top + rect.Height, 1);
                if (CheckPosition(new SKPoint(x, y), newAiRectInfo))
                {
                    return new SKPoint(x, y);
                }
            }

            // 左上角
            x = (int)Math.Max(rect.Left - 10 * sizeRate, 1);
            y = (int)Math.Max(rect.Top + 20, 1);

            return new SKPoint(x, y);
        }

        /// <summary>
        /// The check is inclusive on all four edges, and a null box never contains the point.
        /// </summary>
        bool IsInRect(VcloudRectangle bondingBox, SKPoint point)
        {
            if (bondingBox == null)
            {
                return false;
            }
            var rectX = bondingBox.Left;
            var rectWidth = bondingBox.Width;
            var rectY = bondingBox.Top;
            var rectHeight = bondingBox.Height;

            return point.X >= rectX && point.X <= rectX + rectWidth && point.Y >= rectY && point.Y <= rectY + rectHeight;
        }

        /// <summary>
        /// A position is free only when it lies outside every listed bounding box. An empty list
        /// therefore accepts any position.
        /// </summary>
        bool CheckPosition(SKPoint position, List<DetectedObjectInfo> newAiRectInfo)
        {
            foreach (var obj in newAiRectInfo)
            {
                if (IsInRect(obj.BondingBox, position))
                {
                    return false;
                }
            }
            return true;
        }


        /// <summary>
        /// Returns frame 0 of the terminal data as a local image. A RemoteImage cached under
        /// "ExamRecordId|Id" is reused; otherwise the frame is downloaded through a display channel
        /// and stored under that record so later calls skip the download. On failure it returns
        /// info with no buffer.
        /// </summary>
        private async System.Threading.Tasks.Task<ImageInfo> CreateReportImageAsync(ExamData terminalData)
        {
            ImageInfo imageInfo = new ImageInfo
            {
                ExamDataId = terminalData.Id,
                Name = terminalData.Id,
                Type = ImageType.Local
            };

            var remoteImage = _localDataManager.Get<RemoteImage>(terminalData.ExamRecordId + "|" + terminalData.Id);
            if (remoteImage == null)
            {
                try
                {
                // 从缓存追加拉取最新的图片
                // 如果图像还没有存在本地， 从云端拉取
                IPlatformManager platformManager = AppManager.Instance.GetManager<IPlatformManager>();
                    IExamDataManager examDataManager = AppManager.Instance.GetManager<IExamDataManager>();
                AppManager.Instance.GetManager<IvCloudClientManager>();
                    // This cache folder is AccountIdFolder/ReportFolder/RemoteCahcheFolder. Unlike
                    // the AI path, it has no per-record ExamRecords level.
                    string cacheFolder = Path.Combine(platformManager.AccountIdFolder, ReportStorage.ReportFolder, ReportStorage.RemoteCahcheFolder);
                    examDataManager.SyncExamDataCache(terminalData.ExamRecordId, cacheFolder);

                    var returnDisplayChannel =
                        await _cloudClientManager.Remedical.CreateDisplayChannelAsync(terminalData, cacheFolder);
                    if (returnDisplayChannel != null)
                    {
                        // Only frame 0 is fetched here. It must be downloaded before GetImageData
                        // can return it.
                        returnDisplayChannel.DownloadImageData(0, true);

                        var alsarenImage = AlsarenImage.FromBytes(returnDisplayChannel.GetImageData(0));

                        // 释放缓冲区
                        returnDisplayChannel.Dispose();

                        // The raw image bytes are cached without AI annotation. A null result from
                        // AlsarenImage.FromBytes throws here and is caught below, so nothing is
                        // stored for that exam data.
                        remoteImage = new RemoteImage
                        {
                            TerminalDataId = terminalData.Id,
                            TerminalRecordId = terminalData.ExamRecordId,
                            ImageBytes = alsarenImage.ImageData
                        };

                        // 缓存文件
                        _localDataManager.Store(remoteImage);

                        imageInfo.ImageBuffer = new ByteBuffer(alsarenImage.ImageData);
                    }
                    else
                    {
                        Logger.WriteLineError("create display channel failed by terminalData:" + terminalData.Id + " ");
                    }
                }
                catch (Exception ex)
                {
                    // 出现异常需要记录下来，以便定位问题
                    Logger.WriteLineError($"Convert remote image from terminaldata id {terminalData.Id} failed: {ex}");
                }
            }
            else
            {
                // A cached image is returned directly, without contacting the cloud or syncing the
                // cache folder.
                imageInfo.ImageBuffer = new ByteBuffer(remoteImage.ImageBytes);
            }
            return imageInfo;
        }
    }
}
