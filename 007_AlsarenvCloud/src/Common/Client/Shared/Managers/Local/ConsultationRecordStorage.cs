/*
 * Persists consultation record media and reports as files under the account folder's
 * ConsultationRecords directory, laid out as <recordId>/Images, <recordId>/Videos and
 * <recordId>/Reports/LocalReports. A shared ReportUpload folder holds upload-info JSON files named
 * by Id. Store picks the target by the model's runtime type, and the Get, GetMany and Delete
 * overloads rebuild the same paths, so the naming in Store and the save helpers must stay in step
 * with them. Types that are not handled give default or null results, do nothing on Delete, or go
 * to the base class for GetMany. OnInitialize must run before any other call, since it sets the
 * root folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using Alsaren.IUS.Common.Interfaces;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Report;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.RemoteConsultation;
using Alsaren.vCloud.Common.Client.Shared.Managers.RemoteDiagnosis;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Report.Models;
using Alsaren.vCloud.Report.Shared.Interfaces;
using Alsaren.vCloud.Report.Shared.Models;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Local
{
    class ConsultationRecordStorage :StorageBase
    {
        private string _storageFolder;
        private const string Images = "Images";
        private const string Videos = "Videos";
        private const string ReportFolder = "Reports";
        private const string LocalReports = "LocalReports";
        private const string JsonExtension = ".json";
        private const string UploadInfoFolder = "ReportUpload";
        private const string ImageExtension = ".bmp";

        protected override void OnInitialize()
        {
            _storageFolder = Path.Combine(PlatformManager.AccountIdFolder, "ConsultationRecords");
            CreateFolderIfNotExist(_storageFolder);
        }

        public override T Get<T>(string key)
        {
            if (typeof(T) == typeof(ConsultationReportUploadInfo))
            {
                var reportUploadInfos = GetFilesByPath(Path.Combine(_storageFolder, UploadInfoFolder));
                // The key is compared with each listed entry's Name exactly as given, with no
                // extension added, while Store writes these files as Id plus .json.
                var reportUploadInfo = reportUploadInfos.FirstOrDefault(q => q.Name == key);
                if (reportUploadInfo != null)
                {
                    var uploadInfo = UploadInfoSerializer.DeSerializeConsultationUploadInfo(reportUploadInfo.FullName);
                    if (uploadInfo != null)
                    {
                        return uploadInfo as T;
                    }
                }
            }

            if (typeof(T) == typeof(ConsultationReportInfo))
            {
                // For reports the key is a consultation record id, and only the most recently
                // created file in its LocalReports folder is read. For example, of two files
                // created in the order 140509-042.json and 151200-000.json, the second is read.
                string storageFolder = Path.Combine(_storageFolder, key, ReportFolder, LocalReports);

                var reportPaths = GetFilesByPath(storageFolder);
                if (reportPaths.Length != 0)
                {
                    var reportStoragePath = reportPaths.OrderByDescending(q => q.CreationTime).First().FullName;
                    var report = ReportInfoSerializer.DeSerialize(reportStoragePath);
                    // A newest file that fails to deserialize gives default rather than falling
                    // back to an older report.
                    if (report != null)
                    {
                        return new ConsultationReportInfo(report) as T;
                    }
                }
            }
            return default;
        }

        public override IEnumerable<T> GetAll<T>()
        {
            Type type = typeof(T);
            if (type == typeof(ConsultationReportUploadInfo))
            {
                var infos = new List<ConsultationReportUploadInfo>();
                var files = GetFilesByPath(Path.Combine(_storageFolder, UploadInfoFolder));
                // Newest first by creation time; files that do not deserialize are skipped rather
                // than failing the whole list.
                foreach (var file in files.OrderByDescending(q => q.CreationTime))
                {
                    ConsultationReportUploadInfo info =
                        UploadInfoSerializer.DeSerializeConsultationUploadInfo(file.FullName);
                    if (info != null)
                    {
                        infos.Add(info);
                    }
                }

                return infos as IEnumerable<T>;
            }
            // Any other type gets null, not an empty sequence, so callers have to check.
            return null;
        }

        public override void Store<T>(T model)
        {
            string folder;
            // The type checks run in order and the first match returns; a model of none of these
            // types is ignored.
            if (model is ConsultationRecordImage recordImage)
            {
                folder = Path.Combine(_storageFolder, recordImage.ConsultationRecordId, Images);
                CreateFolderIfNotExist(folder);
                SaveLocalImage(recordImage, folder);
                return;
            }

            if (model is ConsultationRecordVideo recordVideo)
            {
                folder = Path.Combine(_storageFolder, recordVideo.ConsultationRecordId, Videos);
                CreateFolderIfNotExist(folder);
                SaveLocalVideo(recordVideo,folder);
                return;
            }

            if (model is ConsultationReportInfo report)
            {
                // The record id and creation time are read from the report's element values;
                // CreateTime has to hold a DateTime or the cast throws.
                string recordId = report.ElementValues[ElementTag.RecordId].GetValue().ToString();
                folder = Path.Combine(_storageFolder, recordId, ReportFolder, LocalReports);
                if (!Directory.Exists(folder))
                {
                    Directory.CreateDirectory(folder);
                }
                DateTime createTime = (DateTime)report.ElementValues[ElementTag.CreateTime].GetValue();
                // The file name has millisecond resolution: a report created at 14:05:09.042 gives
                // <yyyyMMdd>140509-042.json. Delete(T) rebuilds exactly this name, so CreateTime
                // must not change between storing and deleting.
                string reportName = $"{createTime:yyyyMMddHHmmss}-{createTime.Millisecond:d3}";
                string storagePath = Path.Combine(folder, reportName + JsonExtension);
                ReportInfoSerializer.Serialize(storagePath, report);
                return;
            }

            if (model is ConsultationReportUploadInfo uploadInfo)
            {
                string reportId = uploadInfo.Id;
                folder = Path.Combine(_storageFolder, UploadInfoFolder);
                // Named by Id alone, so storing the same Id again targets the same file, and
                // Delete<T>(string) finds it as Id plus .json.
                var fileName = $"{reportId}";
                if (!Directory.Exists(folder))
                {
                    Directory.CreateDirectory(folder);
                }
                string storagePath = Path.Combine(folder, fileName + JsonExtension);
                UploadInfoSerializer.Serialize(storagePath, uploadInfo);
            }
        }

        /// <summary>
        /// Only predicates shaped like x =&gt; x.Something == capturedLocal are handled. The body
        /// must be a binary expression whose right side reads a field of a closure object, and that
        /// field's string value is used as the consultation record id. The left side and the
        /// operator are never examined, so x =&gt; x.Id != recordId filters the same way. Any other
        /// shape or type goes to base.GetMany.
        /// </summary>
        public override IEnumerable<T> GetMany<T>(Expression<Func<T, bool>> func)
        {
            Type type = typeof(T);
            if (type == typeof(ConsultationRecordImage) || type == typeof(ConsultationRecordVideo) || type == typeof(ConsultationReportInfo))
            {
                BinaryExpression binaryExpression = func.Body as BinaryExpression;
                // ReSharper disable once PossibleNullReferenceException
                if (binaryExpression?.Right is MemberExpression memberExpression)
                {
                    if (memberExpression.Expression is ConstantExpression constantExpression)
                    {
                        object container = constantExpression.Value;
                        // The right side has to read a field, which is what a captured local
                        // compiles to; a property there makes this cast throw.
                        FieldInfo fieldInfo = (FieldInfo)memberExpression.Member;
                        string consultationRecordId = (string)fieldInfo.GetValue(container);
                        var value = new List<T>();
                        string storageFolder = Path.Combine(_storageFolder, consultationRecordId);
                        // A missing record folder gives an empty list, not the base result.
                        if (Directory.Exists(storageFolder))
                        {
                            if (type == typeof(ConsultationRecordImage))
                            {
                                storageFolder = Path.Combine(storageFolder, Images);
                            }
                            if (type == typeof(ConsultationRecordVideo))
                            {
                                storageFolder = Path.Combine(storageFolder, Videos);
                            }
                            if (type == typeof(ConsultationReportInfo))
                            {
                                storageFolder = Path.Combine(storageFolder, ReportFolder, LocalReports);
                            }

                            if (Directory.Exists(storageFolder))
                            {
                                if (type == typeof(ConsultationRecordImage))
                                {
                                    // Images are ordered by file name, and only .bmp files become
                                    // models, with the id taken from the name minus its extension.
                                    // Images that SaveLocalImage stored under another extension
                                    // are not listed.
                                    var images = GetFilesByPath(storageFolder).OrderBy(c => c.Name);
                                    foreach (var image in images)
                                    {
                                        T model = null;
                                        if (type == typeof(ConsultationRecordImage) && Path.GetExtension(image.FullName)==ImageExtension)
                                        {
                                            string id = image.Name.Replace(image.Extension, "");
                                            var imageBytes = File.ReadAllBytes(image.FullName);
                                            model = new ConsultationRecordImage(id, imageBytes, consultationRecordId) as T;
                                        }

                                        if (model != null)
                                        {
                                            value.Add(model);
                                        }
                                    }
                                }
                                else
                                {
                                    // This branch serves both videos and reports, ordered by
                                    // creation time. Videos are built only from the .bmp preview
                                    // files, with the .fvid streams skipped, and their bytes are
                                    // re-encoded by GetFirstRate. Every file in LocalReports is
                                    // tried as a report, and any that fail to deserialize are
                                    // dropped.
                                    var videos = GetFilesByPath(storageFolder).OrderBy(c => c.CreationTime);
                                    foreach (var video in videos)
                                    {
                                        T model = null;
                                        if (type == typeof(ConsultationRecordVideo) && Path.GetExtension(video.FullName) == ImageExtension)
                                        {
                                            string id = video.Name.Replace(video.Extension, "");
                                            var imageBytes = RemoteDiagnosisStoreManager.Instance.GetFirstRate(video.FullName);
                                            model = new ConsultationRecordVideo(id, imageBytes, consultationRecordId) as T;
                                        }
                                        else if (type == typeof(ConsultationReportInfo))
                                        {
                                            var report = ReportInfoSerializer.DeSerialize(video.FullName);
                                            if (report != null)
                                            {
                                                model = new ConsultationReportInfo(report) as T;
                                            }
                                        }
                                        if (model != null)
                                        {
                                            value.Add(model);
                                        }
                                    }
                                }
                            }

                        }
                        return value;
                    }
                }
            }

            return base.GetMany(func);
        }

        /// <summary>
        /// Uses the same closure-field predicate shape as GetMany, but removes every file in that
        /// record's LocalReports folder; other shapes or types do nothing.
        /// </summary>
        public override void Delete<T>(Expression<Func<T, bool>> func)
        {
            if (typeof(T) == typeof(ConsultationReportInfo))
            {
                BinaryExpression binaryExpression = func.Body as BinaryExpression;
                if (binaryExpression?.Right is MemberExpression memberExpression)
                {
                    if (memberExpression.Expression is ConstantExpression constantExpression)
                    {
                        object container = constantExpression.Value;
                        FieldInfo fieldInfo = (FieldInfo)memberExpression.Member;
                        string consultationRecordId = (string)fieldInfo.GetValue(container);
                        string folder = Path.Combine(_storageFolder, consultationRecordId, ReportFolder, LocalReports);
                        var files = GetFilesByPath(folder);
                        foreach (var file in files)
                        {
                            FileHelper.DeleteFile(file.FullName);
                        }
                    }
                }
            }
        }

        public override void Delete<T>(string id)
        {
            if (typeof(T) == typeof(ConsultationReportUploadInfo))
            {
                // Id plus .json, matching the name Store gives upload infos.
                var filePath = Path.Combine(_storageFolder, UploadInfoFolder, id) + JsonExtension;
                FileHelper.DeleteFile(filePath);
            }
            
        }

        public override void Delete<T>(T model)
        {
            // Only a ConsultationReportInfo is deleted, by rebuilding the file name Store derived
            // from its record id and creation time.
            if (typeof(T) == typeof(ConsultationReportInfo))
            {
                if (model is ConsultationReportInfo report)
                {
                    string recordId = report.ElementValues[ElementTag.RecordId].GetValue().ToString();
                    string folder = Path.Combine(_storageFolder , recordId, ReportFolder, LocalReports);
                    DateTime createTime = (DateTime)report.ElementValues[ElementTag.CreateTime].GetValue();
                    string reportName = $"{createTime:yyyyMMddHHmmss}-{createTime.Millisecond:d3}";
                    string storagePath = Path.Combine(folder, reportName + JsonExtension);
                    FileHelper.DeleteFile(storagePath);
                }
            }
        }

        private void SaveLocalImage(ConsultationRecordImage image, string folder)
        {
            // Accepts the extension with or without a leading dot: bmp becomes .bmp and .bmp stays
            // as it is.
            string extension = image.FileExtension.Contains(".") ? image.FileExtension : "." + image.FileExtension;
            string storagePath = Path.Combine(folder, image.Id) + extension;
            byte[] imageData = image.ImageBytes;
            FileHelper.SaveFile(storagePath, imageData);
        }

        private void SaveLocalVideo(ConsultationRecordVideo video, string folder)
        {
            // The bytes are the video's preview bitmap, saved as "<Id>.bmp" beside the stream, which
            // is the file GetMany lists the video by.
            string storagePath = Path.Combine(folder, video.Id + ImageExtension);
            byte[] imageData = video.ImageBytes;
            FileHelper.SaveFile(storagePath, imageData);
        }
    }
}
