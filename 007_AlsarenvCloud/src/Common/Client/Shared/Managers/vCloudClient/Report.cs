/*
 * Implements the report side of the client: it sends report queries and saves over a shared client
 * leaf, and moves files to and from a storage server. Reports travel as protocol messages and are
 * converted to and from ReportInfo objects, whose element values are keyed by ElementTag. Storage
 * and report addresses come from a nested cache that fetches every server type's URL over the same
 * leaf on first use. Initialize must run before any other call, because both the class and the
 * cache read the leaf it stores. Dispose clears the account, the leaf and the cached URLs, so
 * Initialize is needed again after it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Report;
using Alsaren.vCloud.Common.Storage;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Messages.Client.Remedical.Reports;
using Alsaren.vCloud.Protocol.Messages.Client.Storage;
using Alsaren.vCloud.Protocol.Messages.Report;
using Alsaren.vCloud.Report.Shared.Interfaces;
using Alsaren.vCloud.Report.Shared.Models;
using IElementValue = Alsaren.vCloud.Report.Shared.Models.IElementValue;
using ReportElementMessage = Alsaren.vCloud.Protocol.Messages.Report.ReportElementMessage;
using ReportFileElementValueMessage = Alsaren.vCloud.Protocol.Messages.Report.ReportFileElementValueMessage;
using ReportImageInfoMessage = Alsaren.vCloud.Protocol.Messages.Report.ReportImageInfoMessage;
using ReportImageListElementValueMessage = Alsaren.vCloud.Protocol.Messages.Report.ReportImageListElementValueMessage;
using ReportStringListElementValueMessage = Alsaren.vCloud.Protocol.Messages.Report.ReportStringListElementValueMessage;
using ReportTextElementValueMessage = Alsaren.vCloud.Protocol.Messages.Report.ReportTextElementValueMessage;
using ElementTag = Alsaren.vCloud.Report.Shared.Interfaces.ElementTag;
using ImageListElementValue = Alsaren.vCloud.Report.Shared.Models.ImageListElementValue;
using StringListElementValue = Alsaren.vCloud.Report.Shared.Models.StringListElementValue;
using TextElementValue = Alsaren.vCloud.Report.Shared.Models.TextElementValue;
using DateTimeElementValue = Alsaren.vCloud.Report.Shared.Models.DateTimeElementValue;
using FloatElementValue = Alsaren.vCloud.Report.Shared.Models.FloatElementValue;
using IntegerElementValue = Alsaren.vCloud.Report.Shared.Models.IntegerElementValue;
using BufferImageValue = Alsaren.vCloud.Report.Shared.Models.BufferImageValue;
using FileImageValue = Alsaren.vCloud.Report.Shared.Models.FileImageValue;
using IImageElementValue = Alsaren.vCloud.Report.Shared.Models.IImageElementValue;
using Alsaren.IUS.Common.Network.Leaf;
using Alsaren.IUS.Common.IO;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Network.Tcp;
using Alsaren.IUS.Common.Transfer;
using ImageInfo = Alsaren.vCloud.Report.Shared.Models.ImageInfo;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.vCloudClient
{
    /// <summary>
    /// Holds one account's leaf and account id. Every report request carries that account id as
    /// UserId.
    /// </summary>
    public class Report : IReport
    {
        /// <summary>
        /// Timeout passed to every Send and SendAsync call in this class, the nested cache
        /// included.
        /// </summary>
        private const int timeout = 10000;
        /// <summary>
        /// Per-instance cache of server URLs by ReportServerType. It is empty until the first
        /// lookup triggers a server request.
        /// </summary>
        private readonly RecportUrlsCache _recportUrlsCache = new RecportUrlsCache();
        private ClientLeaf _clientLeaf;
        private string _accountId;

        /// <summary>
        /// Must run before any request or URL lookup, since both read the leaf stored here. Reads
        /// clientLeaf.Online for the log line, so a null leaf throws here.
        /// </summary>
        public void Initialize(string accountId, ClientLeaf clientLeaf)
        {
            Logger.WriteLineInfo(string.Format("Report client leaf is set:{0}", clientLeaf.Online));
            _clientLeaf = clientLeaf;
            _accountId = accountId;
            // The cache keeps its own reference to the leaf and uses it later to request server
            // URLs.
            _recportUrlsCache.Initialize(_clientLeaf);
        }

        private ClientLeaf LeafCreator(string url)
        {
            // Only the first two parts are used. A string with no colon throws
            // IndexOutOfRangeException on parts[1].
            var parts = url.Split(':');
            var ip = parts[0];
            // A port that is not numeric makes Convert.ToInt32 throw FormatException.
            var port = Convert.ToInt32(parts[1]);
            return new ClientLeaf(new LeafIdContext(), LeafMode.Single, new TcpCreator(ip, port));
        }

        #region New Service
        /// <summary>
        /// Async form of NewGetReports: it fetches all reports for one terminal record and returns
        /// them newest first by update time.
        /// </summary>
        public async Task<IEnumerable<ReportInfo>> NewGetReportsAsync(string terminalRecordId)
        {
            using (var request = MessagePool.GetMessage<NewGetReportsRequest>())
            {
                request.UserId = _accountId;
                request.TerminalRecordId = terminalRecordId;
                // Awaits the reply on the shared leaf. NewGetReportsSuccess.Convert yields null
                // when the reply is not that success message.
                var result = await _clientLeaf.SendAsync(request, timeout);
                var success = NewGetReportsSuccess.Convert(result);
                if (success != null)
                {
                    var reportInfoList = new List<ReportInfo>();
                    foreach (var reportInfoMessage in success.Reports)
                    {
                        var report = NewConvertReportInfoMessageToEntity(reportInfoMessage);
                        reportInfoList.Add(report);
                    }
                    // The sort is deferred, so it runs when the caller enumerates. Each report
                    // then needs an ElementTag.UpdateTime entry whose value casts to DateTime;
                    // otherwise the caller sees KeyNotFoundException or InvalidCastException.
                    // These times were already turned into local time during conversion.
                    return reportInfoList.OrderByDescending(
                            f => (DateTime)f.ElementValues[ElementTag.UpdateTime].GetValue());
                }
            }
            // Reached only when the reply did not convert to a success message. Failure here
            // throws, while the add and update methods return a value instead.
            throw new InvalidOperationException("GetReports fail.");
        }
        /// <summary>
        /// Fetches a stored file by name from the default storage server and returns its bytes. If
        /// the helper returns neither buffer type, the result is an empty array.
        /// </summary>
        public byte[] GetFile(string fileName)
        {
            // The first storage lookup may block on the cache's server request. A URL type missing
            // from the cached reply throws KeyNotFoundException.
            var tcpCreator = new TcpCreator(_recportUrlsCache.GetServerInfo(ReportServerType.DefaultStorageServer));
            var resultBytes = new byte[0];
            var buffer = StorageHelper.GetFile(tcpCreator, fileName);
            // A ByteBuffer already holds the data in memory, so its bytes are returned directly.
            var byteBuffer = buffer as ByteBuffer;
            if (byteBuffer != null)
            {
                resultBytes = byteBuffer.GetBytes();
            }
            else
            {
                // A FileBuffer keeps the data in a file on disk. All Size bytes are read into
                // memory, and then the file is deleted so it does not stay behind.
                var fileBuffer = buffer as FileBuffer;
                if (fileBuffer != null)
                {
                    resultBytes = fileBuffer.ReadBytes(0, fileBuffer.Size);
                    fileBuffer.DeleteFile();
                    Logger.WriteLineWarn(" Get file size large than 4M(Report) fileName " + fileName + " ,it shoud be fileBuffer");
                }
            }
            return resultBytes;
        }

        /// <summary>
        /// Async form of GetFile with the same three outcomes: bytes from a ByteBuffer, bytes read
        /// from a FileBuffer (whose file is then deleted), or an empty array.
        /// </summary>
        public async Task<byte[]> GetFileAsync(string fileName)
        {
            var storageServerUrl = _recportUrlsCache.GetServerInfo(ReportServerType.DefaultStorageServer);
            var tcp = new TcpCreator(storageServerUrl);
            var buffer = await StorageHelper.GetFileAsync(tcp, fileName);
            var data = new byte[0];
            var byteBuffer = buffer as ByteBuffer;
            if (byteBuffer != null)
            {
                data = byteBuffer.GetBytes();
            }
            else
            {
                var fileBuffer = buffer as FileBuffer;
                if (fileBuffer != null)
                {
                    data = fileBuffer.ReadBytes(0, fileBuffer.Size);
                    fileBuffer.DeleteFile();
                    Logger.WriteLineWarn(" Get file size large than 4M(Report GetFileAsync) fileName " + fileName + " ,it shoud be fileBuffer");
                }
            }
            return data;
        }

        /// <summary>
        /// Like GetFileAsync, but the file is found by exam data id instead of by file name.
        /// </summary>
        public async Task<byte[]> GetFileByExamDataIdAsync(string examDataId)
        {
            var storageServerUrl = _recportUrlsCache.GetServerInfo(ReportServerType.DefaultStorageServer);
            var tcp = new TcpCreator(storageServerUrl);
            var buffer = await StorageHelper.GetFileByExamDataIdAsync(tcp, examDataId);
            var data = new byte[0];
            var byteBuffer = buffer as ByteBuffer;
            if (byteBuffer != null)
            {
                data = byteBuffer.GetBytes();
            }
            else
            {
                var fileBuffer = buffer as FileBuffer;
                if (fileBuffer != null)
                {
                    data = fileBuffer.ReadBytes(0, fileBuffer.Size);
                    fileBuffer.DeleteFile();
                    Logger.WriteLineWarn(" Get file size large than 4M(Report GetFileAsync) examDataId " + examDataId + " ,it shoud be fileBuffer");
                }
            }
            return data;
        }

        /// <summary>
        /// Uploads bytes to the default storage server and returns the file token the server
        /// assigns. On a failed reply or any exception it returns null.
        /// </summary>
        public string StoreFile(byte[] imageBytes)
        {
            ClientLeaf storageLeaf = null;
            try
            {
                var storageServerUrl = _recportUrlsCache.GetServerInfo(ReportServerType.DefaultStorageServer);
                // Each store opens its own single-mode leaf to the storage server instead of using
                // the main client leaf, and closes it when done.
                storageLeaf = LeafCreator(storageServerUrl);
                // A null imageBytes makes the MemoryStream constructor throw
                // ArgumentNullException. The catch below logs it and the method returns null.
                using (var stream = new MemoryStream(imageBytes))
                {
                    // Copies the whole input into a new array of the same length, which is then
                    // wrapped as the request's ByteBuffer payload.
                    var size = (int)stream.Length;
                    var data = new byte[size];
                    stream.Read(data, 0, size);
                    var buffer = new ByteBuffer(data);
                    var token = storageLeaf.ApplyToken();
                    using (var request = MessagePool.GetMessage<StoreFileRequest>())
                    {
                        request.FileData = buffer;
                        var result = storageLeaf.Send(token, request, timeout);
                        var storeFileSuccess = StoreFileSuccess.Convert(result);
                        // A null result means the reply was not a StoreFileSuccess. The code falls
                        // through to return null, and the leaf is still closed.
                        if (storeFileSuccess != null)
                        {
                            return storeFileSuccess.FileToken;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format("Store file failed: error:{0}", ex));
            }
            finally
            {
                // Runs on every path, including the early return of the token, so the per-call
                // leaf is always closed once it was created.
                storageLeaf?.Close();
            }
            return null;
        }

        /// <summary>
        /// Async counterpart of StoreFile. It uses the same dedicated storage leaf, the same
        /// null-on-failure result and the same close in finally.
        /// </summary>
        public async Task<string> StoreFileAsync(byte[] imageBytes)
        {
            ClientLeaf storageLeaf = null;
            try
            {
                var storageServerUrl = _recportUrlsCache.GetServerInfo(ReportServerType.DefaultStorageServer);
                storageLeaf = LeafCreator(storageServerUrl);
                using (var stream = new MemoryStream(imageBytes))
                {
                    var size = (int)stream.Length;
                    var data = new byte[size];
                    stream.Read(data, 0, size);
                    var buffer = new ByteBuffer(data);
                    var token = storageLeaf.ApplyToken();
                    using (var request = MessagePool.GetMessage<StoreFileRequest>())
                    {
                        request.FileData = buffer;
                        var result = await storageLeaf.SendAsync(token, request, timeout);
                        var storeFileSuccess = StoreFileSuccess.Convert(result);
                        if (storeFileSuccess != null)
                        {
                            return storeFileSuccess.FileToken;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format("Store file failed: error:{0}", ex));
            }
            finally
            {
                storageLeaf?.Close();
            }
            return null;
        }

        /// <summary>
        /// Sends a new report for a terminal record and returns the server's report code. Failures
        /// are logged and give string.Empty, not null.
        /// </summary>
        public string NewAddReport(string terminalRecordId, ReportInfo reportInfo)
        {
            try
            {
                var reportInfoMessage = ConvertToNewReportInfoMessage(reportInfo);
                using (var request = MessagePool.GetMessage<NewAddReportRequest>())
                {
                    request.UserId = _accountId;
                    request.TerminalRecordId = terminalRecordId;
                    request.ReportInfo = reportInfoMessage;
                    // Blocks on the shared leaf until a reply arrives or the timeout passes. The
                    // leaf's Online state is logged after the send.
                    var result = _clientLeaf.Send(request, timeout);
                    Logger.WriteLineInfo(string.Format("NewAddReport: Current client leaf status: {0}", _clientLeaf.Online));
                    var success = AddReportSuccess.Convert(result);
                    if (success != null)
                    {
                        return success.ReportCode;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format("StoreReport exception: {0}", ex));
            }
            // Reached on exception or on a reply that is not AddReportSuccess. Callers test for an
            // empty string to detect failure.
            return string.Empty;
        }

        /// <summary>
        /// Same flow as NewAddReport, but with an update request. It returns the report code from
        /// UpdateReportSuccess, or string.Empty on any failure.
        /// </summary>
        public string NewUpdateReport(string terminalRecordId, ReportInfo reportInfo)
        {
            try
            {
                var reportInfoMessage = ConvertToNewReportInfoMessage(reportInfo);
                using (var request = MessagePool.GetMessage<NewUpdateReportRequest>())
                {
                    request.UserId = _accountId;
                    request.TerminalRecordId = terminalRecordId;
                    request.ReportInfo = reportInfoMessage;
                    var result = _clientLeaf.Send(request, timeout);
                    var success = UpdateReportSuccess.Convert(result);
                    if (success != null)
                    {
                        return success.ReportCode;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format("UpdateReport exception: {0}", ex));
            }
            return string.Empty;
        }

        /// <summary>
        /// Flattens a ReportInfo into the wire message: one ReportElementMessage per element whose
        /// value can be converted, the template as JSON, and preview image descriptors.
        /// </summary>
        private NewReportInfoMessage ConvertToNewReportInfoMessage(ReportInfo reportInfo)
        {
            var reportElementValues = new List<ReportElementMessage>();
            foreach (var item in reportInfo.ElementValues)
            {
                // A tag message is built for each element before its value is converted. Only Id
                // and Name of the ElementTag are sent.
                var elementTagMessage = MessagePool.GetMessage<ReportElementTagMessage>();
                elementTagMessage.Id = item.Key.Id;
                elementTagMessage.Name = item.Key.Name;
                // A null result means the value type has no wire form or its value is empty. Such
                // elements are left out of the message.
                var iElementValueMessage = GetElementValueMessage(item.Value);
                if (iElementValueMessage != null)
                {
                    var reportElementMessage = MessagePool.GetMessage<ReportElementMessage>();
                    reportElementMessage.ElementTag = elementTagMessage;
                    reportElementMessage.ElementValue = iElementValueMessage;
                    reportElementValues.Add(reportElementMessage);
                }
            }

            // The template document is sent as a JSON string. NewConvertReportInfoMessageToEntity
            // reads it back with the same serializer.
            var templateSerializer = new ReportTemplateJsonSerializer();
            string templateJson = templateSerializer.GetSerializeJson(reportInfo.Template);
            // Only Name and Type of each preview image are sent. ExamDataId is always sent empty
            // for previews.
            var previewImages = reportInfo.PreviewImages.Select(i =>
            {
                var imageInfoMessage = MessagePool.GetMessage<ReportImageInfoMessage>();
                imageInfoMessage.Name = i.Name;
                imageInfoMessage.Type = i.Type;
                imageInfoMessage.ExamDataId = string.Empty;
                return imageInfoMessage;
            }).ToList();

            var reportInfoMessage = MessagePool.GetMessage<NewReportInfoMessage>();
            reportInfoMessage.Id = reportInfo.Id;
            reportInfoMessage.Template = templateJson;
            reportInfoMessage.ReportElementValues = reportElementValues;
            reportInfoMessage.PreviewImages = previewImages;

            return reportInfoMessage;
        }

        /// <summary>
        /// Maps one element value to its protocol message, or returns null. The checks are separate
        /// if blocks rather than an else chain, so when a value matches more than one type, the
        /// last matching block sets the result.
        /// </summary>
        private ReportBaseElementValueMessage GetElementValueMessage(IElementValue elementValue)
        {
            // Stays null for an unknown type, a DateTime without a value, or an empty image or
            // string list. The caller then drops the element.
            ReportBaseElementValueMessage elementValueMessage = null;
            var textElementValue = elementValue as TextElementValue;
            if (textElementValue != null)
            {
                var elementValueMessageTemp = MessagePool.GetMessage<ReportTextElementValueMessage>();
                elementValueMessageTemp.Text = textElementValue.Value;
                elementValueMessage = elementValueMessageTemp;
            }

            var dateElementValue = elementValue as DateTimeElementValue;
            // A DateTime element with no value produces no message, unlike float and integer,
            // which are sent as 0.
            if (dateElementValue != null && dateElementValue.Value.HasValue)
            {
                var elementValueMessageTemp = MessagePool.GetMessage<ReportDateTimeElementValueMessage>();
                elementValueMessageTemp.Value = dateElementValue.Value.Value;
                elementValueMessage = elementValueMessageTemp;
            }

            var floatElementValue = elementValue as FloatElementValue;
            if (floatElementValue != null)
            {
                // A missing float is sent as 0, so it cannot be told apart from a real 0 once it
                // reaches the server.
                float value = 0;
                if (floatElementValue.Value.HasValue)
                {
                    value = floatElementValue.Value.Value;
                }
                var elementValueMessageTemp = MessagePool.GetMessage<ReportFloatElementValueMessage>();
                elementValueMessageTemp.Value = value;
                elementValueMessage = elementValueMessageTemp;
            }

            var intElementValue = elementValue as IntegerElementValue;
            if (intElementValue != null)
            {
                int value = 0;
                if (intElementValue.Value.HasValue)
                {
                    value = intElementValue.Value.Value;
                }
                // The integer message is constructed directly rather than taken from MessagePool.
                // A missing value is sent as 0.
                elementValueMessage = new ReportIntegerElementValueMessage() { Value = value };
            }

            var bufferImageValue = elementValue as BufferImageValue;
            if (bufferImageValue != null)
            {
                var elementValueMessageTemp = MessagePool.GetMessage<ReportBufferImageElementValueMessage>();
                elementValueMessageTemp.Value = bufferImageValue.Value;
                elementValueMessage = elementValueMessageTemp;
            }

            var fileImageValue = elementValue as FileImageValue;
            if (fileImageValue != null)
            {
                var elementValueMessageTemp = MessagePool.GetMessage<ReportFileElementValueMessage>();
                elementValueMessageTemp.Value = fileImageValue.Value;
                elementValueMessageTemp.ExamDataId = fileImageValue.ExamDataId;
                elementValueMessage = elementValueMessageTemp;
            }

            var imageListElementValue = elementValue as ImageListElementValue;
            if (imageListElementValue != null)
            {
                // An empty image list leaves the result null, so the element is not sent at all.
                if (imageListElementValue.Value.Any())
                {
                    var elementValueMessageTemp = new List<ReportFileElementValueMessage>();
                    // Only FileImageValue items are carried over. For example, a list holding two
                    // file images and one buffer image is sent with two entries.
                    var images = imageListElementValue.Value.OfType<FileImageValue>();
                    foreach (var item in images)
                    {
                        var imageTemp = MessagePool.GetMessage<ReportFileElementValueMessage>();
                        imageTemp.Value = item.Value;
                        imageTemp.ExamDataId = item.ExamDataId;
                        elementValueMessageTemp.Add(imageTemp);
                    }

                    var listMessage = MessagePool.GetMessage<ReportImageListElementValueMessage>();
                    listMessage.Value = elementValueMessageTemp;
                    elementValueMessage = listMessage;
                }
            }

            var stringListElementValue = elementValue as StringListElementValue;
            if (stringListElementValue != null)
            {
                if (stringListElementValue.Value.Any())
                {
                    var elementValueMessageTemp = new List<ReportTextElementValueMessage>();
                    // Items are copied only when Value is actually a List<TextElementValue>. Any
                    // other collection gives a string-list message with no entries.
                    var textElementValues = stringListElementValue.Value as List<TextElementValue>;
                    if (textElementValues != null)
                    {
                        foreach (var item in textElementValues)
                        {
                            var textMessageTemp = MessagePool.GetMessage<ReportTextElementValueMessage>();
                            textMessageTemp.Text = item.Value;
                            elementValueMessageTemp.Add(textMessageTemp);
                        }
                    }

                    var listMessage = MessagePool.GetMessage<ReportStringListElementValueMessage>();
                    listMessage.Value = elementValueMessageTemp;
                    elementValueMessage = listMessage;
                }
            }

            // Returns the message built by the last matching block, or null when none matched.
            return elementValueMessage;
        }

        /// <summary>
        /// Fetches all reports for a terminal record with a blocking send and returns them newest
        /// first. Ordering and failure behave as in NewGetReportsAsync.
        /// </summary>
        public IEnumerable<ReportInfo> NewGetReports(string terminalRecordId)
        {
            using (var request = MessagePool.GetMessage<NewGetReportsRequest>())
            {
                request.UserId = _accountId;
                request.TerminalRecordId = terminalRecordId;
                var result = _clientLeaf.Send(request, timeout);
                var success = NewGetReportsSuccess.Convert(result);
                if (success != null)
                {
                    var reportInfoList = new List<ReportInfo>();
                    foreach (var reportInfoMessage in success.Reports)
                    {
                        var report = NewConvertReportInfoMessageToEntity(reportInfoMessage);
                        reportInfoList.Add(report);
                    }
                    return reportInfoList.OrderByDescending(
                            f => (DateTime)f.ElementValues[ElementTag.UpdateTime].GetValue());
                }
            }

            throw new InvalidOperationException("GetReports fail.");
        }

        /// <summary>
        /// Fetches the reports linked to a consultation record and wraps each one as a
        /// ConsultationReportInfo. It uses the same ordering by update time as the other report
        /// queries.
        /// </summary>
        public async Task<IEnumerable<ConsultationReportInfo>> GetConsultationReportsAsync(string consultationRecordId)
        {
            using (var request = MessagePool.GetMessage<GetConsultationReportsRequest>())
            {
                request.UserId = _accountId;
                request.ConsultationRecordId = consultationRecordId;
                var result = await _clientLeaf.SendAsync(request, timeout);
                // The reply is read as NewGetReportsSuccess, the same success type used for
                // terminal record reports.
                var success = NewGetReportsSuccess.Convert(result);
                if (success != null)
                {
                    var reportInfoList = new List<ConsultationReportInfo>();
                    foreach (var reportInfoMessage in success.Reports)
                    {
                        var report = NewConvertReportInfoMessageToEntity(reportInfoMessage);
                        // Each report goes through the same entity conversion as other reports,
                        // including the default report type and the UTC-to-local time change,
                        // before it is wrapped.
                        reportInfoList.Add(new ConsultationReportInfo(report));
                    }
                    return reportInfoList.OrderByDescending(
                           f => (DateTime)f.ElementValues[ElementTag.UpdateTime].GetValue());
                }
            }

            throw new InvalidOperationException("GetReports fail.");
        }

        /// <summary>
        /// Rebuilds a ReportInfo from a wire message: the template from JSON, element values from
        /// their messages, a default report type, and preview images.
        /// </summary>
        private ReportInfo NewConvertReportInfoMessageToEntity(DictionaryMessage message)
        {
            // Any message that is not a NewReportInfoMessage gives null instead of a report.
            var reportMessage = message as NewReportInfoMessage;
            if (reportMessage != null)
            {
                var report = new ReportInfo();
                var templateSerializer = new ReportTemplateJsonSerializer();
                IReportTemplateDocument reportTemplateDocument = templateSerializer.DeSerializeJson(reportMessage.Template);
                report.Id = reportMessage.Id;

                var valueDict = new Dictionary<ElementTag, IElementValue>();
                foreach (var valueMessage in reportMessage.ReportElementValues)
                {
                    // Tags are rebuilt from the wire Id and Name only. The flag, the General type
                    // and the empty string are fixed here, so any other tag settings the sender
                    // had are not restored.
                    var tag = new ElementTag(valueMessage.ElementTag.Id, valueMessage.ElementTag.Name, true,
                        ElementTagType.General, "");
                    IElementValue value = GetIElementValueFromMessage(valueMessage.ElementValue);
                    // Value messages of unknown types convert to null. They are logged by tag id
                    // and skipped, so the report simply lacks that element.
                    if (value == null)
                    {
                        Logger.WriteLineError("NewReportInfoMessage To ReportInfo no found elementValue,ElementTag:" +
                                              valueMessage.ElementTag.Id);
                        continue;
                    }

                    // Dictionary.Add throws ArgumentException if two elements yield equal tags
                    // under ElementTag's equality.
                    valueDict.Add(tag, value);
                }

                // 如果不存在报告类型，则设置默认值(兼容老模板)
                if (valueDict.Keys.FirstOrDefault(v => v.Id == ElementTag.ReportType.Id) == null)
                {
                    valueDict.Add(ElementTag.ReportType,
                        new TextElementValue(ReportType.RemoteReport.ToString()));
                }

                // 服务器发过来的时间是UTC，需要转换成本地时间
                var dateTimeElementValues = valueDict.Values.OfType<DateTimeElementValue>().ToList();
                foreach (var dateTimeElementValue in dateTimeElementValues)
                {
                    if (dateTimeElementValue.Value.HasValue)
                    {
                        // Each DateTimeElementValue is changed in place through SetValue.
                        // DateTime.ToLocalTime treats an Unspecified kind as UTC.
                        dateTimeElementValue.SetValue(dateTimeElementValue.Value.Value.ToLocalTime());
                    }
                }

                report.ElementValues = valueDict;
                report.Template = reportTemplateDocument;

                // Only Name is restored for preview images. The Type sent by
                // ConvertToNewReportInfoMessage is not read back here.
                var previewImages = reportMessage.PreviewImages.Select(i => new ImageInfo()
                {
                    Name = i.Name,
                }).ToList();
                report.PreviewImages = previewImages;
                return report;
            }
            // Signals a message of the wrong type. Callers add this null to their lists without
            // checking.
            return null;
        }

        /// <summary>
        /// Inverse of GetElementValueMessage. It tests the message types in a fixed else chain, so
        /// the first match wins; an unknown type gives null.
        /// </summary>
        private IElementValue GetIElementValueFromMessage(ReportBaseElementValueMessage message)
        {
            IElementValue value = null;
            var textMessage = message as ReportTextElementValueMessage;
            if (textMessage != null)
            {
                value = new TextElementValue(textMessage.Text);
            }
            else
            {
                var dateMessage = message as ReportDateTimeElementValueMessage;
                if (dateMessage != null)
                {
                    value = new DateTimeElementValue(dateMessage.Value);
                }
                else
                {
                    var floatMessage = message as ReportFloatElementValueMessage;
                    if (floatMessage != null)
                    {
                        value = new FloatElementValue(floatMessage.Value);
                    }
                    else
                    {
                        var intMessage = message as ReportIntegerElementValueMessage;
                        if (intMessage != null)
                        {
                            value = new IntegerElementValue(intMessage.Value);
                        }
                        else
                        {
                            var bufferImageMessage = message as ReportBufferImageElementValueMessage;
                            if (bufferImageMessage != null)
                            {
                                value = new BufferImageValue(bufferImageMessage.Value);
                            }
                            else
                            {
                                var fileImageMessage = message as ReportFileElementValueMessage;
                                if (fileImageMessage != null)
                                {
                                    value = new FileImageValue(fileImageMessage.Value)
                                    {
                                        ExamDataId = fileImageMessage.ExamDataId
                                    };
                                }
                                else
                                {
                                    // Every entry of an image list is rebuilt as a FileImageValue
                                    // with its ExamDataId. A buffer image cannot appear in a list
                                    // after a round trip.
                                    var listImageMessage = message as ReportImageListElementValueMessage;
                                    if (listImageMessage != null)
                                    {
                                        var fileImageValues = new List<IImageElementValue>();
                                        foreach (var imageMessage in listImageMessage.Value)
                                        {
                                            fileImageValues.Add(new FileImageValue(imageMessage.Value)
                                            {
                                                ExamDataId = imageMessage.ExamDataId
                                            });
                                        }
                                        value = new ImageListElementValue(fileImageValues);
                                    }
                                    else
                                    {
                                        // Each text message in the list becomes a
                                        // TextElementValue, in the same order as received.
                                        var stringListMessage =
                                            message as ReportStringListElementValueMessage;
                                        if (stringListMessage != null)
                                        {
                                            var textValues = new List<TextElementValue>();
                                            foreach (var stringMessage in stringListMessage.Value)
                                            {
                                                textValues.Add(
                                                    new TextElementValue(stringMessage.Text));
                                            }
                                            value = new StringListElementValue(textValues);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Null here makes the caller log the tag id and skip the element.
            return value;
        }
        #endregion


        /// <summary>
        /// Returns the cached ReportUrl entry. The first call to any lookup fetches all server URLs
        /// through the leaf.
        /// </summary>
        public string GetReportUrl()
        {
            return _recportUrlsCache.GetServerInfo(ReportServerType.ReportUrl);
        }

        /// <summary>
        /// Resets the account and leaf and empties the URL cache. Any later request needs
        /// Initialize first; otherwise the null leaf throws.
        /// </summary>
        public void Dispose()
        {
            _accountId = string.Empty;
            _clientLeaf = null;
            _recportUrlsCache.Clear();
        }

        /// <summary>
        /// Blocking counterpart of GetFileByExamDataIdAsync, using the helper's GetFileByExamdataId
        /// with the same three buffer outcomes.
        /// </summary>
        public byte[] GetFileByExamDataId(string examDataId)
        {
            var storageServerUrl = _recportUrlsCache.GetServerInfo(ReportServerType.DefaultStorageServer);
            var tcp = new TcpCreator(storageServerUrl);
            // The result is handled in the same way as in GetFile: the byte path, the FileBuffer
            // path with its file deleted afterwards, or an empty array.
            var buffer = StorageHelper.GetFileByExamdataId(tcp, examDataId);
            var data = new byte[0];
            var byteBuffer = buffer as ByteBuffer;
            if (byteBuffer != null)
            {
                data = byteBuffer.GetBytes();
            }
            else
            {
                var fileBuffer = buffer as FileBuffer;
                if (fileBuffer != null)
                {
                    data = fileBuffer.ReadBytes(0, fileBuffer.Size);
                    fileBuffer.DeleteFile();
                    Logger.WriteLineWarn(" Get file size large than 4M(Report GetFileAsync) examDataId " + examDataId + " ,it shoud be fileBuffer");
                }
            }
            return data;
        }

        /// <summary>
        /// Lazily filled map from ReportServerType to server URL, shared by all storage and report
        /// URL lookups of the outer instance.
        /// </summary>
        private class RecportUrlsCache
        {
            /// <summary>
            /// Empty until a successful InitServerDic. An empty map is what triggers a new fetch on
            /// the next lookup.
            /// </summary>
            private readonly Dictionary<ReportServerType, string> _serverDic = new Dictionary<ReportServerType, string>();
            private ClientLeaf _clientLeaf;

            public void Initialize(ClientLeaf clientLeaf)
            {
                _clientLeaf = clientLeaf;
            }

            /// <summary>
            /// Returns the URL for one server type, fetching all types first if the map is empty.
            /// </summary>
            public string GetServerInfo(ReportServerType type)
            {
                // If the fetch fails, the map stays empty. Each later lookup then sends the
                // request again instead of caching the failure.
                if (!(_serverDic.Count > 0))
                {
                    InitServerDic();
                }
                // Throws KeyNotFoundException when the server sent no entry for this type,
                // including when the fetch just failed.
                return _serverDic[type];
            }

            /// <summary>
            /// Asks the server for the URLs of every ReportServerType value in one request and
            /// rebuilds the map from the reply.
            /// </summary>
            private void InitServerDic()
            {
                // Builds the request list from Enum.GetValues, so any new enum member is requested
                // without further changes.
                var serverTypes = new List<ReportServerType>();
                foreach (var item in Enum.GetValues(typeof(ReportServerType)))
                {
                    serverTypes.Add((ReportServerType)item);
                }

                using (var request = MessagePool.GetMessage<GetReportServersRequest>())
                {
                    request.ServerTypes = serverTypes;
                    // Uses the leaf given to Initialize. After Clear, that leaf is null, and a
                    // lookup throws until Initialize runs again.
                    var result = _clientLeaf.Send(request, timeout);
                    if (result != null)
                    {
                        var success = GetReportServersResult.Convert(result);
                        if (success != null)
                        {
                            // The map is cleared only after a successful reply, so a failed fetch
                            // leaves the previous contents as they were.
                            _serverDic.Clear();
                            var infos = success.EntityMessages;
                            foreach (var item in infos)
                            {
                                // Add throws ArgumentException if the reply lists the same server
                                // type twice.
                                _serverDic.Add(item.ServerType, item.ServerUrl);
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Drops the leaf and every cached URL, so the next lookup after a new Initialize
            /// fetches fresh URLs.
            /// </summary>
            public void Clear()
            {
                _clientLeaf = null;
                _serverDic.Clear();
            }
        }
    }
}
