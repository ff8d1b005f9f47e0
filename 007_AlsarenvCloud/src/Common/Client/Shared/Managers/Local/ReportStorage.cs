/*
 * Keeps exam-record report data as files under the account folder's ExamRecords directory. It
 * chooses the branch from the runtime type of the model or from the requested T. Local reports are
 * JSON files in <recordId>/Reports/LocalReports, named from their create time. Remote images are
 * PNG files in <recordId>/Reports/RemoteImages, named by data id. Queued uploads are JSON files
 * named by exam record id in one shared ReportUploadQueue folder. Store, Get, GetMany and the
 * Delete overloads each rebuild these paths, so a change to a folder or naming rule must be made
 * in all of them, and Initialize must run first to set the root.
 */
using Alsaren.IUS.Common.Interfaces;
using Alsaren.IUS.Common.Utilities;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Report;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Report.Models;
using Alsaren.vCloud.Report.Shared.Interfaces;
using Alsaren.vCloud.Report.Shared.Models;
using ReportInfo = Alsaren.vCloud.Report.Shared.Models.ReportInfo;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Local
{
    internal class ReportStorage : StorageBase
    {
        /// <summary>
        /// Root folder for all records. It is null until OnInitialize runs, and every path built
        /// below starts from it.
        /// </summary>
        private string _storageFolder;
        private const string ReportUploadQueueFolderName = "ReportUploadQueue";
        /// <summary>
        /// Store builds paths from this value, while Get, GetMany and both Delete methods spell the
        /// same folder as the literal "Reports", so the two must stay equal.
        /// </summary>
        public static string ReportFolder = "Reports";
        public static string RemoteCahcheFolder = "Cache";
        private const string ImageExtension = ".png";
        private static string JsonExtension = ".json";

        protected override void OnInitialize()
        {
            // Only the root is created here; Store creates the per-record and queue subfolders
            // when they are first needed.
            _storageFolder = Path.Combine(PlatformManager.AccountIdFolder, "ExamRecords");
            CreateFolderIfNotExist(_storageFolder);
        }

        public override void Store<T>(T model)
        {
            if (model is RemoteImage remoteImage)
            {
                // Images are grouped under their terminal record. Get rebuilds this path from the
                // part of its key before the '|'.
                var folder = Path.Combine(_storageFolder, remoteImage.TerminalRecordId, ReportFolder, "RemoteImages");
                if (!Directory.Exists(folder))
                {
                    Directory.CreateDirectory(folder);
                }
                var fileName = remoteImage.TerminalDataId + ImageExtension;

                var filePath = Path.Combine(folder, fileName);
                // An existing image is never written again, so the first bytes stored for a given
                // record and data id pair are the ones kept.
                if (!File.Exists(filePath))
                {
                    FileHelper.SaveFile(filePath, remoteImage.ImageBytes);
                }
                return;
            }

            if (model is UploadInfo uploadInfo)
            {
                // There is one queue file per exam record id, so storing a second UploadInfo with
                // the same id targets the same file. Get and both Delete overloads find it by the
                // id plus .json.
                var id = uploadInfo.GetExamRecordId();
                var folder = Path.Combine(_storageFolder, ReportUploadQueueFolderName);
                var fileName = id;

                if (!Directory.Exists(folder))
                {
                    Directory.CreateDirectory(folder);
                }

                var filePath = Path.Combine(folder, fileName + JsonExtension);
                UploadInfoSerializer.Serialize(filePath, uploadInfo);
            }

            if (model is ReportInfo reportInfo)
            {
                // The record id element decides the folder and the create time element decides the
                // file name, so both must be set on the report before storing.
                var recordId = reportInfo.ElementValues[ElementTag.RecordId].GetValue().ToString();
                var folder = Path.Combine(_storageFolder, recordId, ReportFolder, "LocalReports");
                if (!Directory.Exists(folder))
                {
                    Directory.CreateDirectory(folder);
                }

                var createTime = (DateTime)reportInfo.ElementValues[ElementTag.CreateTime].GetValue();
                // The name is a 14-digit stamp down to the second, a hyphen and the milliseconds
                // padded to three digits; for example 9:05:07 and 42 ms ends in 090507-042.
                // Reports created in the same second but in different milliseconds get separate
                // files. Delete(T model) rebuilds this exact name.
                var fileName = $"{createTime:yyyyMMddHHmmss}-{createTime.Millisecond:d3}";
                var filePath = Path.Combine(folder, fileName + JsonExtension);
                ReportInfoSerializer.Serialize(filePath, reportInfo);
                return;
            }
        }

        public override T Get<T>(string key)
        {
            #region ReportInfo
            if (typeof(T) == typeof(ReportInfo))
            {
                // key == recordId
                var relateFolder = Path.Combine(key, "Reports", "LocalReports");
                var loaclReportFiles = GetFilesByPath(Path.Combine(_storageFolder, relateFolder));
                if (loaclReportFiles.Length > 0)
                {
                    // The newest file by file-system creation time wins, not the timestamp in its
                    // name. If that file fails to deserialize, control falls through to the final
                    // return and the caller gets null.
                    var filePath = loaclReportFiles.OrderByDescending(q => q.CreationTime).First().FullName;
                    var report = ReportInfoSerializer.DeSerialize(filePath);
                    if (report != null)
                        return report as T;
                }
            }
            #endregion

            #region UploadInfo
            if (typeof(T) == typeof(UploadInfo))
            {
                var uploadFiles = GetFilesByPath(Path.Combine(_storageFolder, ReportUploadQueueFolderName));
                // The key is the id; the extension is appended as in Delete<T>(string id).
                var file = uploadFiles.FirstOrDefault(q => q.Name == key + JsonExtension);
                if (file != null)
                {
                    var report = UploadInfoSerializer.DeSerialize(file.FullName);
                    if (report != null)
                        return report as T;

                }
            }
            #endregion

            #region RemoteImages
            if (typeof(T) == typeof(RemoteImage))
            {
                // The key format is "<recordId>|<dataId>", and any other number of parts yields
                // default. The returned image carries the whole key as its Id, not just the data
                // id.
                var seperated = key.Split('|');
                if (seperated.Length == 2)
                {
                    var filePath = Path.Combine(_storageFolder, seperated[0], "Reports", "RemoteImages", seperated[1] + ImageExtension);
                    if (File.Exists(filePath))
                    {
                        return new RemoteImage()
                        {
                            Id = key,
                            ImageBytes = File.ReadAllBytes(filePath),
                        } as T;
                    }
                }
            }
            #endregion

            // Reached for unsupported types, missing files and failed deserialization alike, so
            // callers can't tell these cases apart.
            return default(T);
        }

        public override IEnumerable<T> GetAll<T>()
        {
            var type = typeof(T);
            // Report
            if (type == typeof(UploadInfo))
            {
                var result = new List<UploadInfo>();
                var fileInfos = GetFilesByPath(Path.Combine(_storageFolder, ReportUploadQueueFolderName));
                // Returns the newest queue entries first, by file creation time. Files that fail
                // to deserialize are skipped.
                var sorted = fileInfos.OrderByDescending(q => q.CreationTime);
                foreach (var info in sorted)
                {
                    var report = UploadInfoSerializer.DeSerialize(info.FullName);
                    if (report != null)
                    {
                        result.Add(report);
                    }
                }
                return result as IEnumerable<T>;
            }

            // Types other than UploadInfo get null here, not an empty sequence.
            return null;
        }

        /// <summary>
        /// Get all ReportInfo in the folder of a record. "func" must be "q => q.ElementValues[ElementTag.RecordId].GetValue().ToString() == recordId" format.
        /// </summary>
        public override IEnumerable<T> GetMany<T>(Expression<Func<T, bool>> func)
        {
            var type = typeof(T);
            // Report
            if (type == typeof(ReportInfo))
            {
                var result = new List<ReportInfo>();

                // The predicate is never evaluated; only its right-hand operand is read, and it
                // must be a member on a constant, which is how a captured local appears. For q =>
                // ... == recordId, Right is the closure's recordId field, whose value names the
                // record folder. Every file in that folder is returned, whatever the left side
                // compares.
                if (func.Body is BinaryExpression body &&
                    body.Right is MemberExpression callExpression)
                {
                    if (callExpression.Expression is ConstantExpression member)
                    {
                        // The member must be a field; a captured property would make this cast
                        // throw.
                        var fieldInfo = (FieldInfo)callExpression.Member;
                        var key = (string)fieldInfo.GetValue(member.Value);
                        
                        var relateFolder = Path.Combine(key, "Reports", "LocalReports");
                        var loaclReportFiles = GetFilesByPath(Path.Combine(_storageFolder, relateFolder));
                        foreach (var info in loaclReportFiles)
                        {
                            var report = ReportInfoSerializer.DeSerialize(info.FullName);
                            if (report != null)
                            {
                                result.Add(report);
                            }
                        }
                    }
                    // A right-hand member that is not on a constant reaches here with an empty
                    // list and does not fall back to the base.
                    return result as IEnumerable<T>;
                }
            }
            // Other types and predicate shapes go to the base, which returns an empty list.
            return base.GetMany(func);
        }
        public override void Delete<T>(Expression<Func<T, bool>> func)
        {
            // Uses the same predicate parsing as GetMany and deletes every local report file of
            // the record named by the captured value. Any other type or shape does nothing.
            if (typeof(T) == typeof(ReportInfo))
            {
                if (func.Body is BinaryExpression body &&
                    body.Right is MemberExpression callExpression)
                {
                    if (callExpression.Expression is ConstantExpression member)
                    {
                        var fieldInfo = (FieldInfo)callExpression.Member;
                        var key = (string)fieldInfo.GetValue(member.Value);

                        var relateFolder = Path.Combine(key, "Reports", "LocalReports");
                        var loaclReportFiles = GetFilesByPath(Path.Combine(_storageFolder, relateFolder));
                        foreach (var info in loaclReportFiles)
                        {
                            FileHelper.DeleteFile(info.FullName);
                        }
                    }
                }
            }
        }

        public override void Delete<T>(string id)
        {
            if (typeof(T) == typeof(UploadInfo))
            {
                // Must match the name Store gives a queue file: the exam record id plus .json.
                var filePath = Path.Combine(_storageFolder, ReportUploadQueueFolderName, id + JsonExtension);
                FileHelper.DeleteFile(filePath);
            }
        }

        public override void Delete<T>(T model)
        {
            if (typeof(T) == typeof(UploadInfo))
            {
                if (model is UploadInfo uploadInfo)
                {
                    var id = uploadInfo.GetExamRecordId();
                    var filePath = Path.Combine(_storageFolder, ReportUploadQueueFolderName, id + JsonExtension);
                    FileHelper.DeleteFile(filePath);
                }
                return;
            }
            else if (typeof(T) == typeof(ReportInfo))
            {
                if (model is ReportInfo reportInfo)
                {
                    // Rebuilds Store's file name from the same two elements, so a report whose
                    // CreateTime changed after storing is not found.
                    var createTime = (DateTime)reportInfo.ElementValues[ElementTag.CreateTime].GetValue();
                    var recordId = reportInfo.ElementValues[ElementTag.RecordId].GetValue().ToString();
                    var fileName = $"{createTime:yyyyMMddHHmmss}-{createTime.Millisecond:d3}";
                    var filePath = Path.Combine(_storageFolder, recordId, "Reports", "LocalReports", fileName + JsonExtension);
                    FileHelper.DeleteFile(filePath);
                    return;
                }
            }
        }
    }
}
