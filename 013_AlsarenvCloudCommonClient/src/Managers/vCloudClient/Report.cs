/*
 * Client-side report service that works over a ClientLeaf connection. It reads and adds reports,
 * downloads packed report archives, moves files through a download cache and an upload store, and
 * updates quality-control states and report tags. Initialize wires in the leaf, the account id and
 * the manager lookups, and it must run before any request. Most requests take a pooled message,
 * send it with a timeout and convert the reply, falling back to null, false, an empty value or an
 * exception. Outgoing ReportInfo entities are mapped to NewReportInfoMessage3/4 by
 * ConvertToNewReportInfoMessage and GetElementValueMessage, and replies are mapped back by
 * NewConvertReportInfoMessageToEntity, GetIElementValueFromMessage and GetMeasrueElementValues.
 * The nested RecportUrlsCache loads server URLs and storage settings on first use and holds the
 * local cache folder that the file methods share.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.IO;
using Alsaren.vCloud.Common.Client.Managers.Remedical;
using Alsaren.IUS.Common.Transfer;
using Alsaren.IUS.Common.Network.Leaf;
using Alsaren.vCloud.Report.Shared.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Remedical.ViewModels;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Protocol;
using Alsaren.vCloud.Protocol.Messages.Report;
using Alsaren.vCloud.Report.Shared.Models;
using Alsaren.vCloud.Common.Storage;
using Alsaren.vCloud.Common.Client.Plugins.RemoteDiagnosis.ViewModels;
using Alsaren.IUS.Common.IO;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using System.Collections.ObjectModel;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Messages.Client;
using Alsaren.vCloud.Protocol.Messages.Client.Remedical.Reports;
using static Alsaren.vCloud.Protocol.Messages.Client.CCR;
using Alsaren.vCloud.Protocol.Messages.Client.RemoteDiagnosis;
using Alsaren.vCloud.Common.Storage.Download;
using Alsaren.IUS.Common.Utilities;

namespace Alsaren.vCloud.Common.Client.Managers.vCloudClient
{
    /// <summary>
    /// Serves one account over one ClientLeaf at a time. Initialize fills the fields below and
    /// Dispose clears them, while the URL cache object lives as long as the instance.
    /// </summary>
    public class Report : IReport
    {
        #region 字段

        /// <summary>
        /// Connection used by every request in this class and by the cache's server lookup. It is
        /// null after Dispose.
        /// </summary>
        private ClientLeaf _clientLeaf;
        /// <summary>
        /// Sent as UserId on most requests, unless a caller passes its own user id or the method
        /// reads the signed-in account instead.
        /// </summary>
        private String _accountId;

        /// <summary>
        /// Created once with the instance. Dispose only empties it, so a later Initialize reuses
        /// the same object.
        /// </summary>
        private readonly RecportUrlsCache _recportUrlsCache = new RecportUrlsCache();

        private IExamDataManager _examDataManager;
        private IExamRecordManager _examRecordManager;
        private IPlatformManager _platformManager;
        /// <summary>
        /// Resolved when the instance is constructed, not in Initialize.
        /// </summary>
        public IUIManager _uiManager = AppManager.Instance.GetManager<IUIManager>();
        #endregion

        #region 事件

        /// <summary>
        /// Raised with false when DownloadReports ends, whether the download succeeded, failed or
        /// was cancelled.
        /// </summary>
        public event EventHandler<Boolean> SetIsBusy;

        #endregion

        #region 属性

        public ObservableCollection<ReportItemViewModel> Reports { get; set; }


        public ObservableCollection<ConsultationReportItemViewModel> ConsultationReports { get; set; }

        #endregion

        #region IReport 成员

        /// <summary>
        /// Resolves the managers, subscribes to MessageArrived so packing notifications reach this
        /// instance, stores the account id, and hands the leaf to the URL cache, which also fixes
        /// its file cache folder. clientLeaf must not be null, because its Online flag is read for
        /// the log before anything else.
        /// </summary>
        public void Initialize(String accountId, ClientLeaf clientLeaf)
        {
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            _examDataManager = AppManager.Instance.GetManager<IExamDataManager>();
            _examRecordManager = AppManager.Instance.GetManager<IExamRecordManager>();
            Logger.WriteLineInfo($"Report client leaf is set:{clientLeaf.Online}");
            _clientLeaf = clientLeaf;
            _clientLeaf.MessageArrived += _clientLeaf_MessageArrived;
            _accountId = accountId;
            this._recportUrlsCache.Initialize(this._clientLeaf);
        }

        /// <summary>
        /// Every message from the leaf passes through here. Convert yields null for anything that
        /// is not a packing-complete notification, so only those start a download.
        /// </summary>
        private void _clientLeaf_MessageArrived(object sender, Message e)
        {
            PackingReportCompleteNotification packingReportCompleteNotification = PackingReportCompleteNotification.Convert(e);
            if (packingReportCompleteNotification != null)
            {
                OnHandlePackingReportCompleteNotificationAsync(packingReportCompleteNotification);
            }
        }
        /// <summary>
        /// async void, so the event handler does not wait and the download runs on after it
        /// returns. Nothing is downloaded when the token is the empty string or no export folder is
        /// set.
        /// </summary>
        private async void OnHandlePackingReportCompleteNotificationAsync(PackingReportCompleteNotification packingReportCompleteNotification)
        {
            if (packingReportCompleteNotification != null && packingReportCompleteNotification.ReportToken != "" && _examRecordManager.ExportFilePath != null)
            {
                // The name is the translated "Remedical" label followed by the local time to the
                // millisecond (17 digits) and .zip. Notifications handled in different
                // milliseconds therefore get distinct files in the export folder.
                String path = System.IO.Path.Combine(_examRecordManager.ExportFilePath, $"{TranslateHelper.Translate("Remedical")}{DateTime.Now.ToString("yyyyMMddHHmmssfff")}.zip");
                await DownloadReports(packingReportCompleteNotification.ReportToken, path);
            }
        }
        /// <summary>
        /// Pulls the packed archive chunk by chunk through the exam data manager and appends each
        /// chunk to fileName. Each request passes the bytes written so far (fsWrite.Position) as
        /// the offset, and each reply carries FilePosition and the total CountSize. Example:
        /// CountSize 300 with 100-byte chunks gives replies with FilePosition 100, 200 and 300 for
        /// offsets 0, 100 and 200, and the third reply ends the loop.
        /// </summary>
        public async Task DownloadReports(String ReportToken, String fileName)
        {
            // Both start at 0, so the first loop test passes and the first chunk is always
            // requested.
            long Position = 0;
            long CountSize = 0;
            try
            {
                // OpenOrCreate opens an existing file without truncating it, and writing starts at
                // offset 0.
                using (FileStream fsWrite = new FileStream(fileName, FileMode.OpenOrCreate, FileAccess.Write))
                {
                    while (Position <= CountSize)
                    {

                        GetPackingReportFileInfos getPackingReportFileInfos = _examDataManager.GetPackingReportFile(ReportToken, fsWrite.Position);
                        // A missing reply or a non-positive FilePosition ends the download,
                        // keeping whatever has been written so far.
                        if (getPackingReportFileInfos == null || getPackingReportFileInfos.FilePosition <= 0)
                        {
                            break;
                        }
                        byte[] fileData = getPackingReportFileInfos.FileData.GetBytes();
                        await fsWrite.WriteAsync(fileData, 0, fileData.Length);
                        Position = getPackingReportFileInfos.FilePosition;
                        CountSize = getPackingReportFileInfos.CountSize;

                        // Stops as soon as the reported position reaches the total, so no request
                        // is sent past the end.
                        if (Position >= CountSize)
                        {
                            break;
                        }
                    }
                }



            }
            catch (Exception)
            {

                // Any exception from opening, requesting or writing is swallowed here. The using
                // block has already closed the stream, so the partial file can be deleted and no
                // truncated archive is left behind.
                if (File.Exists(fileName))
                {
                    File.Delete(fileName);
                }
            }
            finally
            {
                // The record manager's cancel flag is read only here, after the loop has ended. A
                // cancelled export has its file removed even if the download completed.
                if (this._examRecordManager.IsCancelExport && File.Exists(fileName))
                {
                    File.Delete(fileName);
                }
                // Clears the busy state on every path: success, error and cancellation.
                SetIsBusy?.Invoke(this, false);
            }

        }

        /// <summary>
        /// Asks for all reports of one terminal record under the current account, waiting up to 10
        /// seconds, and maps each NewReportInfoMessage4 to a ReportInfo. A null or unconvertible
        /// reply throws InvalidOperationException rather than returning an empty list.
        /// </summary>
        public async Task<IEnumerable<ReportInfo>> NewGetReportsAsync(string terminalRecordId)
        {
            using (var request = MessagePool.GetMessage<NewGetReportsRequest4>())
            {
                request.UserId = this._accountId;
                request.TerminalRecordId = terminalRecordId;
                var result = NewGetReportsSuccess4.Convert(await _clientLeaf.SendAsync(request, 10 * 1000));
                if (result != null)
                {
                    List<ReportInfo> reports = new List<ReportInfo>();
                    foreach (NewReportInfoMessage4 item in result.Reports)
                    {
                        var anItem = this.NewConvertReportInfoMessageToEntity(item);
                        reports.Add(anItem);
                    }

                    // The query is deferred, so the newest-first sort runs when the caller
                    // enumerates. Every report must hold an UpdateTime element whose value is a
                    // DateTime, or that enumeration throws.
                    var ret = from r in reports
                              orderby ((DateTime)r.ElementValues[ElementTag.UpdateTime].GetValue()) descending
                              select r;
                    return ret;
                }
            }

            throw new InvalidOperationException("GetReports fail.");
        }

        /// <summary>
        /// Downloads a file by token through DownloadHelper, using the URL cache's folder, and
        /// returns its bytes. A ByteBuffer is copied out directly, while a FileBuffer is read
        /// whole, its backing file deleted and a warning logged. Any other result, including null,
        /// gives an empty array.
        /// </summary>
        public byte[] GetFile(string fileToken)
        {
            byte[] bytes = new byte[] { };
            var buffer = Alsaren.vCloud.Common.Storage.Download.DownloadHelper.GetFile(fileToken, fileCacchePath: this._recportUrlsCache.FileCacheFolder);
            if (buffer is ByteBuffer byteBuffer)
            {
                bytes = byteBuffer.GetBytes();
            }
            else if (buffer is FileBuffer fileBuffer)
            {
                // The whole file is read from offset 0 into one array, so large downloads still
                // end up fully in memory.
                bytes = fileBuffer.ReadBytes(0, fileBuffer.Size);
                fileBuffer.DeleteFile();
                Logger.WriteLineWarn(" Get file size large than 4M(Report) fileName " + fileToken + " ,it shoud be fileBuffer");
            }

            return bytes;
        }

        /// <summary>
        /// Same buffer handling as GetFile, but the download is awaited.
        /// </summary>
        public async Task<byte[]> GetFileAsync(string fileToken)
        {
            var buffer = await Alsaren.vCloud.Common.Storage.Download.DownloadHelper.GetFileAsync(fileToken, cacheFilePath: this._recportUrlsCache.FileCacheFolder);
            byte[] bytes = new byte[] { };
            if (buffer is ByteBuffer byteBuffer)
            {
                bytes = byteBuffer.GetBytes();
            }
            else if (buffer is FileBuffer fileBuffer)
            {
                bytes = fileBuffer.ReadBytes(0, fileBuffer.Size);
                fileBuffer.DeleteFile();
                Logger.WriteLineWarn(" Get file size large than 4M(Report GetFileAsync) fileName " + fileToken + " ,it shoud be fileBuffer");
            }
            return bytes;
        }

        /// <summary>
        /// Uploads bytes to report storage and returns what UploadHelper.UploadFile returns, or
        /// null if any step throws.
        /// </summary>
        public string StoreFile(byte[] imageBytes)
        {
            try
            {
                // Called for its side effect: on first use it loads the server list, which is what
                // fills StorageInfo, and the returned URL is ignored. If the reply has no
                // ReportStorage entry the lookup throws, and this method returns null.
                this._recportUrlsCache.GetServerInfo(ReportServerType.ReportStorage);
                return Alsaren.vCloud.Common.Storage.UploadHelper.UploadFile(this._recportUrlsCache.StorageInfo, imageBytes);
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Store file failed: error:{ex.ToString()}");
            }

            return null;
        }

        /// <summary>
        /// Same steps as StoreFile with the upload awaited. Failures are logged and give null.
        /// </summary>
        public async Task<string> StoreFileAsync(byte[] imageBytes)
        {
            try
            {
                this._recportUrlsCache.GetServerInfo(ReportServerType.ReportStorage);
                return await Alsaren.vCloud.Common.Storage.UploadHelper.UploadFileAsync(this._recportUrlsCache.StorageInfo, imageBytes);
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Store file failed: error:{ex.ToString()}");
            }

            return null;
        }

        /// <summary>
        /// Adds one report to a terminal record and returns the server's report code. It returns an
        /// empty string when the reply does not convert or any step throws. A non-empty
        /// dedicatedUserId replaces the account id as the sender.
        /// </summary>
        public string NewAddReport(string terminalRecordId, ReportInfo reportInfo, string dedicatedUserId = "")
        {
            try
            {
                var reportInfoMessage = ConvertToNewReportInfoMessageNew(reportInfo);
                using (var request = MessagePool.GetMessage<Alsaren.vCloud.Protocol.Messages.Client.Remedical.Reports.NewAddReportRequest4>())
                {
                    request.UserId = string.IsNullOrEmpty(dedicatedUserId) ? this._accountId : dedicatedUserId;
                    request.TerminalRecordId = terminalRecordId;
                    request.ReportInfo = reportInfoMessage;
                    // CustomTagList must not be null, because ToList would throw and the handler
                    // below would turn that into an empty result.
                    request.TagCodeList = reportInfo.CustomTagList.ToList();
                    // The timeout grows by 10 seconds per preview image, e.g. 3 images give 30000
                    // ms.
                    var message = _clientLeaf.Send(request, reportInfo.PreviewImages.Count() * 10 * 1000);
                    Logger.WriteLineInfo($"NewAddReport: Current client leaf status: {_clientLeaf.Online}");
                    var result = Alsaren.vCloud.Protocol.Messages.Client.Remedical.Reports.AddReportSuccess.Convert(message);
                    if (result != null)
                    {
                        return result.ReportCode;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"StoreReport exception: {ex}");
            }

            return string.Empty;
        }

        /// <summary>
        /// Sends several reports in one request under the current account. Returns true only when
        /// the server answers with as many report codes as reports were given, e.g. 3 reports and 2
        /// codes give false. Unlike NewAddReport, exceptions here are not caught.
        /// </summary>
        public bool AddReports(string terminalRecordId, List<ReportInfo> reportInfos)
        {
            var newReportList = new List<NewReportInfoMessage3>();
            foreach (var item in reportInfos)
            {
                newReportList.Add(ConvertToNewReportInfoMessage(item));
            }

            using (var request = MessagePool.GetMessage<AddDiagnosisReportsRequest>())
            {
                request.UserId = this._accountId;
                request.TerminalRecordId = terminalRecordId;
                request.ReportInfoList = newReportList;
                // The timeout is 10 seconds per preview image, counted across all the reports.
                var message = _clientLeaf.Send(request, GenerateTimeoutMilsecond(newReportList));
                Logger.WriteLineInfo($"AddReports: Current client leaf status: {_clientLeaf.Online}");
                var result = AddDiagnosisReportsResult.Convert(message);
                if (result != null)
                {
                    return result.ReportCodes != null && result.ReportCodes.Count == reportInfos.Count;
                }
            }

            return false;
        }

        /// <summary>
        /// Adds 10000 ms per preview image across the list, e.g. reports with 2 and 3 images give
        /// 50000. A list with no images gives 0.
        /// </summary>
        private int GenerateTimeoutMilsecond(List<NewReportInfoMessage3> reportList)
        {
            int imageCount = 0;
            foreach (var item in reportList)
            {
                imageCount += item.PreviewImages.Count * 10000;
            }
            return imageCount;
        }

        /// <summary>
        /// Maps a ReportInfo entity to NewReportInfoMessage3: plain elements, the serialized
        /// template, preview image names and types, and measurement values grouped by element tag.
        /// Each nested part is taken from MessagePool.
        /// </summary>
        private NewReportInfoMessage3 ConvertToNewReportInfoMessage(ReportInfo reportInfo)
        {
            var reportElementMessageList = new List<ReportElementMessage>();
            foreach (var element in reportInfo.ElementValues)
            {
                var reportElementTagMessage = MessagePool.GetMessage<ReportElementTagMessage>();
                reportElementTagMessage.Id = element.Key.Id;
                reportElementTagMessage.Name = element.Key.Name;

                // Values that GetElementValueMessage cannot map come back null: unknown types, an
                // empty date, and empty lists. Those elements are left out of the message.
                var reportBaseElementValueMessage = GetElementValueMessage(element.Value);
                if (reportBaseElementValueMessage == null)
                {
                    continue;
                }
                var reportElementMessage = MessagePool.GetMessage<ReportElementMessage>();
                reportElementMessage.ElementTag = reportElementTagMessage;
                reportElementMessage.ElementValue = reportBaseElementValueMessage;
                reportElementMessageList.Add(reportElementMessage);
            }

            // The template travels as JSON text. NewConvertReportInfoMessageToEntity reverses this
            // with DeSerializeJson.
            var templateJson = new ReportTemplateJsonSerializer().GetSerializeJson(reportInfo.Template);

            var imagePreviewList = reportInfo.PreviewImages.Select(i =>
            {
                var imageMessage = MessagePool.GetMessage<ReportImageInfoMessage>();
                imageMessage.Name = i.Name;
                imageMessage.Type = i.Type;
                // Preview images carry no exam data id in this message.
                imageMessage.ExamDataId = string.Empty;
                return imageMessage;
            }).ToList();

            var measureElementMessageList = new List<ReportMeasureElementMessage>();
            // Each measurement element becomes one tag plus a list of measure-tag and value pairs.
            // Only the text of each value is sent.
            foreach (var item in reportInfo.MeasureElementValues)
            {
                var reportMeasureElement = MessagePool.GetMessage<ReportMeasureElementMessage>();
                var reportElementTag = MessagePool.GetMessage<ReportElementTagMessage>();
                reportElementTag.Id = item.Key.Id;
                reportElementTag.Name = item.Key.Name;
                reportMeasureElement.ElementTag = reportElementTag;
                var elementListMessage = new List<ReportMeasrueElementValueMessage>();
                foreach (var value in item.Value)
                {
                    var reportMeasrueTag = MessagePool.GetMessage<ReportMeasureTagMessage>();
                    reportMeasrueTag.AvailableMethods = value.Key.AvailableMethods;
                    reportMeasrueTag.BaseType = value.Key.BaseType;
                    reportMeasrueTag.CalculationId = value.Key.CalculationId;
                    reportMeasrueTag.MatchId = value.Key.MatchId;
                    reportMeasrueTag.Method = value.Key.Method;
                    reportMeasrueTag.Mode = value.Key.Mode;
                    reportMeasrueTag.Output = value.Key.Output;
                    reportMeasrueTag.OutputV2 = value.Key.OutputV2;
                    reportMeasrueTag.Unit = value.Key.Unit;
                    reportMeasrueTag.UserId = value.Key.UserId;

                    var reportMeasureText = MessagePool.GetMessage<ReportTextElementValueMessage>();
                    reportMeasureText.Text = value.Value.Value;
                    var reportMeasure = MessagePool.GetMessage<ReportMeasrueElementValueMessage>();
                    reportMeasure.MeasureTag = reportMeasrueTag;
                    reportMeasure.ElementValue = reportMeasureText;
                    elementListMessage.Add(reportMeasure);
                }

                reportMeasureElement.ReportElementValues = elementListMessage;
                measureElementMessageList.Add(reportMeasureElement);

            }



            var reportInfoMessage = MessagePool.GetMessage<NewReportInfoMessage3>();
            reportInfoMessage.Id = reportInfo.Id;
            reportInfoMessage.Template = templateJson;
            reportInfoMessage.ReportElementValues = reportElementMessageList;
            reportInfoMessage.PreviewImages = imagePreviewList;
            reportInfoMessage.ReportMeasureElementValues = measureElementMessageList;
            reportInfoMessage.TagCodeList = reportInfo.CustomTagList;
            reportInfoMessage.Organ = reportInfo.EnumOrgansMirror;
            return reportInfoMessage;
        }

        /// <summary>
        /// Builds the NewReportInfoMessage4 used by NewAddReport by building the version-3 message
        /// first and copying its parts, then adding the quality fields. The integers stored on the
        /// entity are cast as they are, so they must follow the numbering of QualifiedState and
        /// QualityType.
        /// </summary>
        private Alsaren.vCloud.Protocol.Messages.Report.NewReportInfoMessage4 ConvertToNewReportInfoMessageNew(ReportInfo reportInfo)
        {
            var newInfo = ConvertToNewReportInfoMessage(reportInfo);

            var ret = MessagePool.GetMessage<NewReportInfoMessage4>();
            ret.Id = reportInfo.Id;
            ret.Template = newInfo.Template;
            ret.ReportElementValues = newInfo.ReportElementValues;
            ret.PreviewImages = newInfo.PreviewImages;
            ret.ReportMeasureElementValues = newInfo.ReportMeasureElementValues;
            ret.TagCodeList = reportInfo.CustomTagList;
            ret.Organ = reportInfo.EnumOrgansMirror;
            ret.QualifiedState = (QualifiedState)reportInfo.QualifiedState;
            ret.QualityType = (QualityType)reportInfo.QualityType;

            return ret;

        }

        /// <summary>
        /// Maps one entity value to its message subtype. The checks are separate ifs, not else-if,
        /// so a value matching more than one type is decided by the last matching block. Returns
        /// null for an unrecognized type, a DateTime without a value, and an empty image or string
        /// list.
        /// </summary>
        private ReportBaseElementValueMessage GetElementValueMessage(IElementValue elementValue)
        {
            ReportBaseElementValueMessage reportBaseElementValueMessage = null;
            if (elementValue is TextElementValue textElementValue)
            {
                var reportTextElementValue = MessagePool.GetMessage<ReportTextElementValueMessage>();
                reportTextElementValue.Text = textElementValue.Value;
                reportBaseElementValueMessage = reportTextElementValue;
            }

            if (elementValue is DateTimeElementValue dateTimeElementValue)
            {
                if (dateTimeElementValue.Value.HasValue)
                {
                    var reportDateTimeElementValue = MessagePool.GetMessage<ReportDateTimeElementValueMessage>();
                    reportDateTimeElementValue.Value = dateTimeElementValue.Value.Value;
                    reportBaseElementValueMessage = reportDateTimeElementValue;
                }
            }

            if (elementValue is FloatElementValue floatElementValue)
            {
                // A missing float is sent as 0 rather than left out; the integer branch below does
                // the same.
                float floatvalue = 0;
                if (floatElementValue.Value.HasValue)
                {
                    floatvalue = floatElementValue.Value.Value;
                }

                var floatElementValueMessage = MessagePool.GetMessage<ReportFloatElementValueMessage>();
                floatElementValueMessage.Value = floatvalue;
                reportBaseElementValueMessage = floatElementValueMessage;
            }

            if (elementValue is IntegerElementValue integerElementValue)
            {
                int intValue = 0;
                if (integerElementValue.Value.HasValue)
                {
                    intValue = integerElementValue.Value.Value;
                }

                // Unlike the other branches, this message is created directly rather than taken
                // from MessagePool.
                var integrElementMessageValue = new ReportIntegerElementValueMessage { Value = intValue };
                reportBaseElementValueMessage = integrElementMessageValue;
            }

            if (elementValue is BufferImageValue bufferImageValue)
            {
                var bufferImageValueMessage = MessagePool.GetMessage<ReportBufferImageElementValueMessage>();
                bufferImageValueMessage.Value = bufferImageValue.Value;
                reportBaseElementValueMessage = bufferImageValueMessage;
            }

            if (elementValue is FileImageValue fileImageValue)
            {
                var fileImageValueMessage = MessagePool.GetMessage<ReportFileElementValueMessage>();
                fileImageValueMessage.Value = fileImageValue.Value;
                fileImageValueMessage.ExamDataId = fileImageValue.ExamDataId;
                reportBaseElementValueMessage = fileImageValueMessage;
            }

            if (elementValue is ImageListElementValue imageListElementValue && imageListElementValue.Value.Any())
            {
                var reportFileList = new List<ReportFileElementValueMessage>();
                // Only FileImageValue entries are copied, so other image kinds in the list are not
                // sent.
                foreach (var item in imageListElementValue.Value.OfType<FileImageValue>())
                {
                    var reportFileValueMessage = MessagePool.GetMessage<ReportFileElementValueMessage>();
                    reportFileValueMessage.Value = item.Value;
                    reportFileValueMessage.ExamDataId = item.ExamDataId;
                    reportFileList.Add(reportFileValueMessage);
                }
                var imageListValueMessage = MessagePool.GetMessage<ReportImageListElementValueMessage>();
                imageListValueMessage.Value = reportFileList;
                reportBaseElementValueMessage = imageListValueMessage;
            }

            if (elementValue is StringListElementValue stringListElementValue && stringListElementValue.Value.Any())
            {
                var reportTextElementList = new List<ReportTextElementValueMessage>();
                // Items are copied only when the underlying collection is a
                // List<TextElementValue>; any other collection type sends an empty string list.
                if (stringListElementValue.Value is List<TextElementValue> list)
                {
                    foreach (var item in list)
                    {
                        var reportTextElement = MessagePool.GetMessage<ReportTextElementValueMessage>();
                        reportTextElement.Text = item.Value;
                        reportTextElementList.Add(reportTextElement);
                    }
                }
                var reportStringListMessage = MessagePool.GetMessage<ReportStringListElementValueMessage>();
                reportStringListMessage.Value = reportTextElementList;
                reportBaseElementValueMessage = reportStringListMessage;
            }

            return reportBaseElementValueMessage;
        }

        /// <summary>
        /// Blocking form of NewGetReportsAsync with the same 10-second timeout, mapping, deferred
        /// newest-first sort and exception on failure.
        /// </summary>
        public IEnumerable<ReportInfo> NewGetReports(string terminalRecordId)
        {
            using (var request = MessagePool.GetMessage<NewGetReportsRequest4>())
            {
                request.UserId = this._accountId;
                request.TerminalRecordId = terminalRecordId;
                var result = NewGetReportsSuccess4.Convert(_clientLeaf.Send(request, 1 * 10 * 1000));
                if (result != null)
                {
                    List<ReportInfo> reports = new List<ReportInfo>();
                    foreach (NewReportInfoMessage4 item in result.Reports)
                    {
                        var itme = this.NewConvertReportInfoMessageToEntity(item);
                        reports.Add(itme);
                    }

                    var ret = from r in reports
                              orderby ((DateTime)r.ElementValues[ElementTag.UpdateTime].GetValue()) descending
                              select r;
                    return ret;
                }
            }

            throw new InvalidOperationException("GetReports fail.");
        }

        /// <summary>
        /// Fetches the reports of a consultation record and wraps each mapped ReportInfo in a
        /// ConsultationReportInfo. The reply is read with the same NewGetReportsSuccess4 converter
        /// as terminal reports. Failure throws InvalidOperationException, and the sort is deferred
        /// as in NewGetReportsAsync.
        /// </summary>
        public async Task<IEnumerable<ConsultationReportInfo>> GetConsultationReportsAsync(string consultationRecordId)
        {
            using (var request = MessagePool.GetMessage<GetConsultationReportsRequest4>())
            {
                request.UserId = this._accountId;
                request.ConsultationRecordId = consultationRecordId;
                var result = NewGetReportsSuccess4.Convert(await _clientLeaf.SendAsync(request, 1 * 10 * 1000));
                if (result != null)
                {
                    List<ConsultationReportInfo> reports = new List<ConsultationReportInfo>();
                    foreach (NewReportInfoMessage4 item in result.Reports)
                    {
                        var itme = this.NewConvertReportInfoMessageToEntity(item);
                        reports.Add(new ConsultationReportInfo(itme));
                    }

                    var orderedReports = from r in reports
                              orderby ((DateTime)r.ElementValues[ElementTag.UpdateTime].GetValue()) descending
                              select r;
                    return orderedReports;
                }
            }

            throw new InvalidOperationException("GetReports fail.");
        }

        /// <summary>
        /// Rebuilds a ReportInfo from a NewReportInfoMessage4; any other message yields null. Tags
        /// are rebuilt as Item tags from the message ids and names, dates become local time, and a
        /// missing report type defaults to RemoteReport. Measurement values, preview image names,
        /// tags, organ and quality fields are copied over.
        /// </summary>
        private ReportInfo NewConvertReportInfoMessageToEntity(DictionaryMessage message)
        {

            if (message is NewReportInfoMessage4 newReportInfoMessage)
            {
                var entity = new ReportInfo();
               IReportTemplateDocument template = new ReportTemplateJsonSerializer().DeSerializeJson(newReportInfoMessage.Template);
                entity.Id = newReportInfoMessage.Id;
                var elementValues = new Dictionary<ElementTag, IElementValue>();
                // Distinct relies on the message type's own equality. An element whose value
                // cannot be mapped is logged and skipped.
                foreach (var item in newReportInfoMessage.ReportElementValues.Distinct())
                {
                    var elementTag = new ElementTag(item.ElementTag.Id, item.ElementTag.Name, true, ElementTagType.Item);
                    var iElementValue = GetIElementValueFromMessage(item.ElementValue);
                    if (iElementValue == null)
                    {
                        Logger.WriteLineError("NewReportInfoMessage To ReportInfo no found elementValue,ElementTag:" + item.ElementTag.Id);
                        continue;
                    }
                    // When two elements give an equal tag, the first one kept wins and later ones
                    // are ignored.
                    if (!elementValues.ContainsKey(elementTag))
                    {
                        elementValues.Add(elementTag, iElementValue);
                    }
                }


                // Matched by Id rather than by key equality, so any existing ReportType element is
                // kept, whatever tag instance holds it.
                if (elementValues.Keys.FirstOrDefault(v => v.Id == ElementTag.ReportType.Id) == null)
                {
                    elementValues.Add(ElementTag.ReportType, new TextElementValue(nameof(ReportType.RemoteReport)));
                }

                var measureElementValues = this.GetMeasrueElementValues(newReportInfoMessage);

                // Values are changed in place through SetValue while iterating over a snapshot
                // list. ToLocalTime treats a DateTime of kind Unspecified as UTC and leaves a
                // Local one unchanged.
                foreach (var item in elementValues.Values.OfType<DateTimeElementValue>().ToList())
                {
                    if (item.Value.HasValue)
                    {
                        item.SetValue(item.Value.Value.ToLocalTime());
                    }
                }
                entity.ElementValues = elementValues;
                entity.Template = template;

                // Only the image name is restored; the Type sent by ConvertToNewReportInfoMessage
                // is not read back.
                var imageList = newReportInfoMessage.PreviewImages.Select(i => new ImageInfo()
                {
                    Name = i.Name

                });


                entity.PreviewImages = imageList.ToList();
                entity.MeasureElementValues = this.GetMeasrueElementValues(newReportInfoMessage);
                entity.CustomTagList = newReportInfoMessage.TagCodeList.ToList();
                entity.EnumOrgansMirror = newReportInfoMessage.Organ;
                // Enums are stored back as integers, the reverse of the casts in
                // ConvertToNewReportInfoMessageNew.
                entity.QualifiedState = (int)newReportInfoMessage.QualifiedState;
                entity.QualityType = (int)newReportInfoMessage.QualityType;
                return entity;
            }

            return null;
        }

        /// <summary>
        /// Turns the message's measurement groups into a dictionary keyed by element tag, each
        /// holding a dictionary from MeasureTag to its text value. Dictionary.Add is used at both
        /// levels, so keys that compare equal make it throw.
        /// </summary>
        private Dictionary<ElementTag, Dictionary<MeasureTag, TextElementValue>> GetMeasrueElementValues(NewReportInfoMessage3 newReportInfoMessage)
        {
            Dictionary<ElementTag, Dictionary<MeasureTag, TextElementValue>> ret = new Dictionary<ElementTag, Dictionary<MeasureTag, TextElementValue>>();
            foreach (var item in newReportInfoMessage.ReportMeasureElementValues)
            {
                ElementTag elementTag = new ElementTag(item.ElementTag.Id, item.ElementTag.Name, true, ElementTagType.Item);
                var measureValues = new Dictionary<MeasureTag, TextElementValue>();
                foreach (var value in item.ReportElementValues)
                {
                    // Each field of the wire tag is copied, and AvailableMethods is turned into a
                    // fresh array.
                    var measureTag = new MeasureTag()
                    {
                        AvailableMethods = value.MeasureTag.AvailableMethods.ToArray(),
                        BaseType = value.MeasureTag.BaseType,
                        CalculationId = value.MeasureTag.CalculationId,
                        MatchId = value.MeasureTag.MatchId,
                        Method = value.MeasureTag.Method,
                        Mode = value.MeasureTag.Mode,
                        Output = value.MeasureTag.Output,
                        OutputV2 = value.MeasureTag.OutputV2,
                        Unit = value.MeasureTag.Unit,
                        UserId = value.MeasureTag.UserId
                    };
                    var textValue = new TextElementValue(value.ElementValue.Text);
                    measureValues.Add(measureTag, textValue);

                }

                ret.Add(elementTag, measureValues);
            }

            return ret;
        }


        /// <summary>
        /// Inverse of GetElementValueMessage, choosing the first matching message subtype in an
        /// else-if chain. An unrecognized message yields null, which the caller logs and skips.
        /// </summary>
        private IElementValue GetIElementValueFromMessage(ReportBaseElementValueMessage message)
        {
            IElementValue ret = null;
            if (message is ReportTextElementValueMessage textElementValueMessage)
            {
                ret = new TextElementValue(textElementValueMessage.Text);
            }
            else if (message is ReportDateTimeElementValueMessage dateTimeElementValueMessage)
            {
                ret = new DateTimeElementValue(dateTimeElementValueMessage.Value);
            }
            else if (message is ReportFloatElementValueMessage floatElementValueMessage)
            {
                ret = new FloatElementValue(floatElementValueMessage.Value);
            }
            else if (message is ReportIntegerElementValueMessage integerElementValueMessage)
            {
                ret = new IntegerElementValue(integerElementValueMessage.Value);
            }
            else if (message is ReportBufferImageElementValueMessage bufferImageElementValueMessage)
            {
                ret = new BufferImageValue(bufferImageElementValueMessage.Value);
            }
            else if (message is ReportFileElementValueMessage fileElementValueMessage)
            {
                ret = new FileImageValue(fileElementValueMessage.Value)
                {
                    ExamDataId = fileElementValueMessage.ExamDataId
                };
            }
            else if (message is ReportImageListElementValueMessage imageListElementValueMessage)
            {
                // Image lists come back holding FileImageValue items only.
                var imageList = new List<IImageElementValue>();
                foreach (var item in imageListElementValueMessage.Value)
                {
                    imageList.Add(new FileImageValue(item.Value)
                    {
                        ExamDataId = item.ExamDataId
                    });
                }

                ret = new ImageListElementValue(imageList);
            }
            else if (message is ReportStringListElementValueMessage stringListElementValueMessage)
            {
                var textList = new List<TextElementValue>();
                foreach (var item in stringListElementValueMessage.Value)
                {
                    textList.Add(new TextElementValue(item.Text));
                }

                ret = new StringListElementValue(textList);
            }

            return ret;
        }

        #endregion
        /// <summary>
        /// Returns the report web site URL, loading the server list on the first call. Throws
        /// KeyNotFoundException if that list has no ReportWebSite entry.
        /// </summary>
        public string GetReportUrl()
        {
            return this._recportUrlsCache.GetServerInfo(ReportServerType.ReportWebSite);
        }
        #region IFeature 成员

        /// <summary>
        /// Drops the account and the leaf and empties the server cache, while the cache's
        /// StorageInfo and FileCacheFolder keep their values. Methods that send requests need
        /// Initialize again afterwards.
        /// </summary>
        public void Dispose()
        {
            this._accountId = string.Empty;
            this._clientLeaf = null;
            this._recportUrlsCache.Clear();
        }
        #region 质控状态修改接口


        /// <summary>
        /// Sends new quality-control values for a report. Returns true only when the reply converts
        /// to OK, taken from the static import of CCR. A null reply, any other result or an
        /// exception gives false, and the exception is logged.
        /// </summary>
        public async Task<bool> SetReportQualtityState(string reportId, QualifiedState qualifiedState, QualityType qualityType)
        {
            try
            {
                using (var request = MessagePool.GetMessage<SetReportQualityStatusRequest>())
                {
                    request.ReportId = reportId;
                    request.QualifiedState = qualifiedState;
                    request.QualityType = qualityType;
                    var response = await _clientLeaf.SendAsync(request, 10 * 1000);
                    if (response != null)
                    {
                        if (ResultMessage.Convert(response) == OK)
                        {
                            return true;
                        }
                    }

                    return false;


                }
            }
            catch (Exception ex)
            {

                Logger.WriteLineError($"Error happend SetReportQualtityState {ex}");
                return false;
            }
        }
        /// <summary>
        /// Same pattern for a consultation: reportId is sent as the consultation record id together
        /// with the consultation state.
        /// </summary>
        public async Task<bool> SetConsultationReportQualtityState(string reportId, ConsultationState qualifiedState, QualityType qualityType)
        {
            try
            {
                using (var request = MessagePool.GetMessage<UpdateConsultationRecordQualityStatusRequest>())
                {
                    request.ConsultationRecordId = reportId;
                    request.ConsultationState = qualifiedState;
                    request.QualityType = qualityType;
                    var response = await _clientLeaf.SendAsync(request, 10 * 1000);
                    if (response != null)
                    {
                        if (ResultMessage.Convert(response) == OK)
                        {
                            return true;
                        }
                    }

                    return false;
                }
            }
            catch (Exception ex)
            {

                Logger.WriteLineError($"Error happend SetReportQualtityState {ex}");
                return false;
            }
        }

        #endregion



        #region 报告标签相关接口


        /// <summary>
        /// Loads the tag tree for the signed-in account from the account manager, not _accountId.
        /// userId may be null if there is no manager or account detail. Returns an empty list on no
        /// reply, an unconvertible reply or an exception.
        /// </summary>
        public async Task<IEnumerable<CustomTagTree>> GetCustomTagTrees()
        {
            try
            {
                var userId = AppManager.Instance.GetManager<IAccountManager>()?.CurrentAccountDetail?.Id;
                using (var request = MessagePool.GetMessage<GetReportTagsTreeRequest>())
                {
                    request.UserId = userId;
                    var response = await _clientLeaf.SendAsync(request, 10 * 1000);
                    if (response != null)
                    {
                        var rsp = GetReportTagsTreeResult.Convert(response);
                        if (rsp != null)
                        {
                            var list = new List<CustomTagTree>();

                            foreach (var item in rsp.CustomLabels)
                            {
                                // A hidden label is skipped with its whole subtree, since children
                                // are only visited through a shown parent.
                                if (item.IsShow)
                                {
                                    var customTag = CovertSeverTagTreeMessage(item);
                                    list.Add(customTag);
                                }

                            }

                            return list;
                        }
                    }

                    return new List<CustomTagTree>();
                }

            }
            catch (Exception ex)
            {

                Logger.WriteLineError($"Error happend get tag trees {ex}");
                return new List<CustomTagTree>();
            }
        }

        /// <summary>
        /// Recursive with GetChildLabelInfoMessages: each shown node converts its shown children,
        /// so the tree holds only IsShow labels at every depth.
        /// </summary>
        private CustomTagTree CovertSeverTagTreeMessage(LabelInfoMessage labelInfoMessage)
        {

            return new CustomTagTree
            {
                Name = labelInfoMessage.Name,
                LabelType = ConvertCustomTagType(labelInfoMessage.LabelType),
                Description = labelInfoMessage.Description,
                Code = labelInfoMessage.Code,
                CreateTime = labelInfoMessage.CreateTime,
                Children = GetChildLabelInfoMessages(labelInfoMessage.Children),
                IsShow = labelInfoMessage.IsShow
            };
        }

        /// <summary>
        /// Only DefaultLabel maps to DefaultTag; every other label type becomes CustomTag.
        /// </summary>
        private CustomTagEnumeration ConvertCustomTagType(CustomLabelType customLabelType)
        {
            if (CustomLabelType.DefaultLabel == customLabelType)
            {
                return CustomTagEnumeration.DefaultTag;
            }

            return CustomTagEnumeration.CustomTag;
        }

        /// <summary>
        /// rawList must not be null, so a label without children needs an empty list.
        /// </summary>
        private List<CustomTagTree> GetChildLabelInfoMessages(List<LabelInfoMessage> rawList)
        {
            var ret = new List<CustomTagTree>();

            foreach (var item in rawList)
            {
                if (item.IsShow)
                {
                    ret.Add(CovertSeverTagTreeMessage(item));
                }

            }

            return ret;
        }

        /// <summary>
        /// Attaches tag codes to a record for the signed-in account. Returns true only on an OK
        /// reply, and false on no reply, any other result or an exception.
        /// </summary>
        public async Task<bool> AddReportTagToRecord(string recordId, IEnumerable<string> tagCodeList)
        {
            try
            {
                var userId = AppManager.Instance.GetManager<IAccountManager>()?.CurrentAccountDetail?.Id;
                using (var request = MessagePool.GetMessage<AddCustomTagsRequest>())
                {
                    request.UserId = userId;
                    request.RecordId = recordId;
                    request.TagCodeList = tagCodeList.ToList();
                    var response = await _clientLeaf.SendAsync(request, 10 * 1000);
                    if (response != null)
                    {
                        if (ResultMessage.Convert(response) == OK)
                        {
                            return true;
                        }
                    }

                    return false;
                }

            }
            catch (Exception ex)
            {

                Logger.WriteLineError($"Error happend add custom tags {ex}");
                return false;
            }
        }
        #endregion

        #endregion

        #region 内部类
        /// <summary>
        /// Per-connection cache of report server URLs and storage settings, plus the local folder
        /// DownloadHelper uses as its file cache. Server data are fetched on the first
        /// GetServerInfo call and kept until Clear.
        /// </summary>
        private class RecportUrlsCache
        {
            #region 字段
            private ClientLeaf _clientLeaf;
            IPlatformManager _platformManager;
            /// <summary>
            /// Empty means not loaded yet; GetServerInfo uses its count as the load flag.
            /// </summary>
            private readonly Dictionary<ReportServerType, String> _serverDic = new Dictionary<ReportServerType, string>();
            #endregion
            /// <summary>
            /// Sets the folder only when none is set yet. InitServerDic sets the same path again on
            /// each load.
            /// </summary>
            public void Initialize(ClientLeaf clientLeaf)
            {
                this._clientLeaf = clientLeaf;
                if (this.FileCacheFolder == null)
                {
                    this._platformManager = AppManager.Instance.GetManager<IPlatformManager>();

                    this.FileCacheFolder = Path.Combine(this._platformManager.VCloudFolder, "DownloadFileCacheFolder");
                }

            }

            /// <summary>
            /// Loads the dictionary if it is empty, then indexes it. A failed load leaves it empty,
            /// so this call throws KeyNotFoundException and the next call asks the server again.
            /// </summary>
            public String GetServerInfo(ReportServerType type)
            {
                if (this._serverDic.Count <= 0)
                {
                    this.InitServerDic();
                }

                return this._serverDic[type];
            }

            /// <summary>
            /// Null until a server list has loaded; StoreFile reads it after calling GetServerInfo.
            /// </summary>
            public Alsaren.vCloud.Common.Storage.Upload.StorageInfo StorageInfo { get; private set; }


            public String FileCacheFolder { get; private set; }

            private void InitServerDic()
            {
                var serverTypes = new List<ReportServerType>();
                // Requests every value of ReportServerType, so a new enum member is requested
                // automatically.
                foreach (var item in Enum.GetValues(typeof(ReportServerType)))
                {
                    serverTypes.Add((ReportServerType)item);
                }

                using (var request = MessagePool.GetMessage<GetReportServersRequest2>())
                {
                    request.ServerTypes = serverTypes;
                    var message = this._clientLeaf.Send(request, 10 * 1000);
                    if (message != null)
                    {
                        var result = GetReportServersResult2.Convert(message);
                        if (result != null)
                        {
                            // Cleared only after a valid reply, so a failed request leaves earlier
                            // entries untouched.
                            this._serverDic.Clear();


                            this.StorageInfo = new Alsaren.vCloud.Common.Storage.Upload.StorageInfo()
                            {
                                StorageType = result.StorageType,
                                Config = result.StorageConfig
                            };
                            foreach (var info in result.EntityMessages)
                            {
                                if (info.ServerType == ReportServerType.ReportStorage)
                                {
                                    // The storage URL is kept both in StorageInfo, for uploads,
                                    // and in the dictionary.
                                    this.StorageInfo.Url = info.ServerUrl;
                                }

                                // Add throws if the reply lists the same server type twice.
                                this._serverDic.Add(info.ServerType, info.ServerUrl);
                            }
                        }
                    }
                }
                // Runs whether or not the request succeeded, setting the folder again from the
                // platform manager.
                _platformManager = AppManager.Instance.GetManager<IPlatformManager>();

                this.FileCacheFolder = Path.Combine(this._platformManager.VCloudFolder, "DownloadFileCacheFolder");
            }



            /// <summary>
            /// Forgets the leaf and the cached URLs so the next GetServerInfo reloads them;
            /// StorageInfo and FileCacheFolder keep their values.
            /// </summary>
            public void Clear()
            {
                this._clientLeaf = null;
                this._serverDic.Clear();
            }

        }

        #endregion
    }


}
