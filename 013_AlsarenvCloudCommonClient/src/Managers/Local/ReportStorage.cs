/*
 * Persists exam report data as files under an ExamRecords folder in the account folder, choosing
 * the branch by the model's runtime type or the generic type argument. Report snapshots go to
 * <exam>/Reports/LocalReports as JSON named by creation time, remote images go to
 * <exam>/Reports/RemoteImages as PNG named by data ID, and upload-queue entries go to a shared
 * ReportUploadQueue folder as JSON named by exam record ID. Store, Get and the Delete overloads
 * each rebuild these paths themselves, so their naming must stay in step. OnInitialize must run
 * first, because every path starts from the folder it sets.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Report;
using Alsaren.vCloud.Common.Client.Plugins.Report.Models;
using Alsaren.vCloud.Report.Shared.Interfaces;
using Alsaren.vCloud.Report.Shared.Models;

namespace Alsaren.vCloud.Common.Client.Managers.Local
{
    internal class ReportStorage : StorageBase
    {
        /// <summary>
        /// Name of the per-exam subfolder that holds both report subfolders; Get, GetMany and the
        /// Delete methods write the same name as a literal.
        /// </summary>
        public static string ReportFolder = "Reports";

        public static string RemoteCahcheFolder = "Cache";

        /// <summary>
        /// Set by OnInitialize to AccountIdFolder/ExamRecords and null before then.
        /// </summary>
        private string _storageFolder;

        private const string ReportUploadQueueFolderName = "ReportUploadQueue";
        private const string JsonExtension = ".json";
        private const string ImageExtension = ".png";

        protected override bool IsOnCloudStorage => true;

        public override string GetRootPath => _storageFolder;

        protected override void OnInitialize()
        {
            _storageFolder = Path.Combine(PlatformManager.AccountIdFolder, "ExamRecords");
            CreateFolderIfNotExist(_storageFolder);
        }


        /// <summary>
        /// Tries the model's runtime type as RemoteImage, then UploadInfo, then ReportInfo; a model
        /// matching none of these casts writes nothing.
        /// </summary>
        public override void Store<T>(T model)
        {
            string folder;
            string file;

            var remoteImage = model as RemoteImage;
            if (remoteImage != null)
            {
                folder = Path.Combine(_storageFolder, remoteImage.TerminalRecordId, ReportFolder, "RemoteImages");
                if (!Directory.Exists(folder))
                    Directory.CreateDirectory(folder);
                file = remoteImage.TerminalDataId + ImageExtension;
                var fileName = Path.Combine(folder, file);
                // An image already on disk is never overwritten, and an image with null or empty
                // bytes is not written, so a later Get finds no file for it.
                if (!File.Exists(fileName))
                {
                    if (remoteImage.ImageBytes?.Length > 0)
                        FileHelper.SaveFile(fileName, remoteImage.ImageBytes);
                }

                return;
            }

            var uploadInfo = model as UploadInfo;
            if (uploadInfo != null)
            {
                // The file name is the exam record ID alone, so every UploadInfo for one exam
                // targets the same queue file path.
                var examId = uploadInfo.GetExamRecordId();
                folder = Path.Combine(_storageFolder, ReportUploadQueueFolderName);
                file = examId;
                if (!Directory.Exists(folder))
                    Directory.CreateDirectory(folder);
                UploadInfoSerializer.Serialize($"{Path.Combine(folder, file)}{JsonExtension}", uploadInfo);
            }

            var report = model as ReportInfo;
            if (report != null)
            {
                // The string form of RecordId names the exam folder, and Get and GetMany expect
                // that same value as their key.
                var examId = report.ElementValues[ElementTag.RecordId].GetValue().ToString();

                folder = Path.Combine(_storageFolder, examId, ReportFolder, "LocalReports");
                if (!Directory.Exists(folder))
                    Directory.CreateDirectory(folder);
                var time = ((DateTime)report.ElementValues[ElementTag.CreateTime].GetValue());
                // The name is a 14-digit stamp running from year to second, a hyphen and the
                // milliseconds padded to three digits (7 ms gives "-007"), so two snapshots of one
                // exam share a name only within the same millisecond; Delete(T) rebuilds this
                // exact name.
                file = $"{string.Format("{0:yyyyMMddHHmmss}-{1:d3}", time, time.Millisecond)}";
                ReportInfoSerializer.Serialize($"{Path.Combine(folder, file)}{JsonExtension}", report);
            }
        }

        /// <summary>
        /// The key is an exam record ID for ReportInfo and UploadInfo and "examId|dataId" for
        /// RemoteImage; any other type, or no matching file, yields default(T).
        /// </summary>
        public override T Get<T>(string key)
        {
            if (typeof(T) == typeof(ReportInfo))
            {
                //read a reportInfo. Not support cache file  first for now
                var relateFolder = Path.Combine(key, "Reports", "LocalReports");

                var files = GetFilesByPath(Path.Combine(_storageFolder, relateFolder));
                if (files.Length > 0)
                {
                    // Only the file with the latest file-system creation time is read, so Get
                    // returns the newest snapshot; if that file fails to deserialize, older ones
                    // are not tried.
                    var model = ReportInfoSerializer.DeSerialize(files.OrderByDescending(q => q.CreationTime).First()
                        .FullName);
                    if (model != null)
                        return model as T;
                }
            }

            if (typeof(T) == typeof(UploadInfo))
            {
                // The match is by exact file name, so the key must be the exam record ID that
                // Store used.
                var files =
                    GetFilesByPath(Path.Combine(_storageFolder, ReportUploadQueueFolderName)).FirstOrDefault(q =>
                        q.Name == key + JsonExtension);
                if (files != null)
                {
                    var model = UploadInfoSerializer.DeSerialize(files.FullName);
                    if (model != null)
                        return model as T;
                }
            }

            if (typeof(T) == typeof(RemoteImage))
            {
                // A key that does not split into exactly two parts gives no image.
                var parameters = key.Split('|');
                if (parameters.Length == 2)
                {

                    var file = Path.Combine(_storageFolder, parameters[0], "Reports", "RemoteImages",
                        parameters[1] + ImageExtension);
                    // ValidateFile deletes a zero-length image, which lets a later Store write it
                    // again, because Store skips files that already exist.
                    if (!ValidateFile(file))
                        return default(T);
                    if (File.Exists(file))
                        return new RemoteImage { Id = key, ImageBytes = File.ReadAllBytes(file) } as T;
                }

                return default(T);
            }

            return default(T);

        }



        /// <summary>
        /// Returns true only for an existing non-empty file; an empty file is deleted and reported
        /// as false, and any exception is logged and reported as false.
        /// </summary>
        private bool ValidateFile(string fileName)
        {
            try
            {
                if (File.Exists(fileName))
                {
                    if (File.ReadAllBytes(fileName)?.Length > 0)
                        return true;
                }
                if (File.Exists(fileName))
                {
                    File.Delete(fileName);
                }

                return false;
            }
            catch (Exception ex)
            {
                IUS.Common.Log.Logger.WriteLineError($"ReportStorage ValidateFile ex:{ex}");
            }

            return false;
        }

        /// <summary>
        /// Supports only UploadInfo, returned newest first by file creation time with unreadable
        /// files skipped; any other type gets null, not an empty sequence.
        /// </summary>
        public override IEnumerable<T> GetAll<T>()
        {
            if (typeof(T) == typeof(UploadInfo))
            {
                var models = new List<UploadInfo>();
                foreach (var item in GetFilesByPath(Path.Combine(_storageFolder, ReportUploadQueueFolderName))
                    .OrderByDescending(q => q.CreationTime))
                {
                    var model = UploadInfoSerializer.DeSerialize(item.FullName);
                    if (model != null)
                        models.Add(model);
                }

                return models as IEnumerable<T>;
            }

            return null;
        }


        /// <summary>
        /// The predicate is never evaluated: for ReportInfo, the value of the captured variable on
        /// the right of a binary comparison, as in r =&gt; r.X == examId with examId a local, is
        /// used as the exam ID, and every snapshot in that exam's LocalReports folder is loaded in
        /// no set order; the left side and the operator are ignored.
        /// </summary>
        public override IEnumerable<T> GetMany<T>(Expression<Func<T, bool>> func)
        {
            if (typeof(T) == typeof(ReportInfo))
            {

                var models = new List<ReportInfo>();
                var binaryExpr = func.Body as BinaryExpression;

                if (binaryExpr != null)
                {

                    var right = binaryExpr.Right as MemberExpression;

                    if (right != null)
                    {
                        // A captured local compiles to a field of a closure object held in a
                        // ConstantExpression, hence the FieldInfo cast; a property read off a
                        // constant makes the cast throw, and a static member has no constant and
                        // is skipped.
                        var constant = right.Expression as ConstantExpression;
                        if (constant != null)
                        {
                            var relateFolder = Path.Combine((string)((FieldInfo)right.Member).GetValue(constant.Value),
                                "Reports", "LocalReports");

                            foreach (var item in GetFilesByPath(Path.Combine(_storageFolder, relateFolder)))
                            {
                                var model = ReportInfoSerializer.DeSerialize(item.FullName);
                                if (model != null)
                                    models.Add(model);
                            }
                        }


                        // Also reached when the right side is not a captured field, which gives an
                        // empty list rather than the base query.
                        return models as IEnumerable<T>;
                    }
                }
            }

            // Other types, and bodies that are not a binary expression with a member on the right,
            // fall through to the base implementation.
            return base.GetMany(func);
        }

        /// <summary>
        /// Reads the exam ID from the expression the same way GetMany does and deletes every file
        /// in that exam's LocalReports folder; other types and other expression shapes delete
        /// nothing.
        /// </summary>
        public override void Delete<T>(Expression<Func<T, bool>> func)
        {
            if (typeof(T) == typeof(ReportInfo))
            {
                var binaryExpr = func.Body as BinaryExpression;

                if (binaryExpr != null)
                {
                    var right = binaryExpr.Right as MemberExpression;

                    if (right != null)
                    {
                        var constant = right.Expression as ConstantExpression;
                        if (constant != null)
                        {
                            var relateFolder = Path.Combine((string)((FieldInfo)right.Member).GetValue(constant.Value),
                                "Reports", "LocalReports");

                            foreach (var item in GetFilesByPath(Path.Combine(_storageFolder, relateFolder)))
                            {
                                FileHelper.DeleteFile(item.FullName);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Removes the queue file named after the given exam record ID; other types are ignored.
        /// </summary>
        public override void Delete<T>(string id)
        {
            if (typeof(T) == typeof(UploadInfo))
            {
                FileHelper.DeleteFile(Path.Combine(_storageFolder, ReportUploadQueueFolderName,
                    id + JsonExtension));
            }
        }

        public override void Delete<T>(T model)
        {
            if (typeof(T) == typeof(UploadInfo))
            {
                var uploadInfo = model as UploadInfo;
                if (uploadInfo != null)
                {
                    FileHelper.DeleteFile(Path.Combine(_storageFolder, ReportUploadQueueFolderName,
                        uploadInfo.GetExamRecordId() + JsonExtension));
                }
            }
            else if (typeof(T) == typeof(ReportInfo))
            {
                var report = model as ReportInfo;
                if (report != null)
                {
                    // The file name is rebuilt exactly as in Store, so the report's CreateTime and
                    // RecordId must be unchanged since it was stored, or no file matches.
                    var time = ((DateTime)report.ElementValues[ElementTag.CreateTime].GetValue());
                    var examId = report.ElementValues[ElementTag.RecordId].GetValue().ToString();
                    var file = $"{string.Format("{0:yyyyMMddHHmmss}-{1:d3}", time, time.Millisecond)}";
                    FileHelper.DeleteFile(Path.Combine(_storageFolder, examId, "Reports", "LocalReports",
                        file + JsonExtension));
                }
            }
        }

        internal override void DeleteAll<T>()
        {
            if (typeof(T) == typeof(RemoteImage))
            {
                // Clears the RemoteImages folder of every exam; LocalReports stays in place.
                DeleteAllReportData();
            }
        }

        /// <summary>
        /// Visits each direct subfolder of the storage folder, ReportUploadQueue included, but only
        /// a Reports/RemoteImages folder inside a visited folder is touched.
        /// </summary>
        private void DeleteAllReportData()
        {
            if (Directory.Exists(_storageFolder))
            {
                var folders = Directory.GetDirectories(_storageFolder);
                foreach (var folder in folders)
                {
                    DeleteFolder(folder, Path.Combine(ReportFolder, "RemoteImages"));
                }
            }
        }

        /// <summary>
        /// Deletes only the files directly inside folder/subFolder; nested folders and the
        /// subfolder itself remain.
        /// </summary>
        private void DeleteFolder(string folder, string subFolder)
        {
            var cacheFolder = Path.Combine(folder, subFolder);
            if (Directory.Exists(cacheFolder))
            {
                var files = Directory.GetFiles(cacheFolder);
                foreach (var item in files)
                {
                    FileHelper.DeleteFile(item);
                }
            }
        }
    }
}
