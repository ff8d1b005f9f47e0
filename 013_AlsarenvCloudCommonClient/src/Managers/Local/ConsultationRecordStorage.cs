/*
 * Keeps consultation-record data as files under a per-account "ConsultationRecords" folder, with
 * one subfolder per record id and a shared "ReportUpload" folder for upload info. Store writes
 * images, videos with a first-frame thumbnail, appended mapping lines, timestamp-named report JSON
 * and upload-info JSON, and Get, GetAll and GetMany read them back by type. GetMany takes the
 * record id from a lambda of the form x => x.Id == capturedValue and passes any other query to the
 * base class. Real-time record images are read and deleted from a sibling "RealTimeRecords"
 * folder. After a deletion, each affected record's mapping file is rewritten without the entries
 * that point at deleted files. OnInitialize must run before anything else, because it sets the
 * root folder that every path is built from.
 */
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Helpers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.RemoteConsultation;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Report;
using Alsaren.vCloud.Common.Client.Plugins.Report.Models;
using Alsaren.vCloud.Report.Shared.Interfaces;
using Alsaren.vCloud.Report.Shared.Models;

namespace Alsaren.vCloud.Common.Client.Managers.Local
{
    /// <summary>
    /// It represents a simple file system storage for remote consultation
    /// </summary>
    internal class ConsultationRecordStorage : StorageBase
    {
        /// <summary>
        /// Subfolder names and file extensions shared by the writers and readers below; Store,
        /// GetMany and Delete must agree on them, or files become invisible to each other.
        /// </summary>
        private const string Images = "Images";
        private const string Videos = "Videos";
        private const string ReportFolder = "Reports";
        private const string LocalReports = "LocalReports";
        private const string JsonExtension = ".json";
        private const string UploadInfoFolder = "ReportUpload";
        /// <summary>
        /// Used both for stored images and for the thumbnail saved next to every video, which is
        /// found by swapping the video's extension for this one.
        /// </summary>
        private const string ImageExtension = ".jpg";
        private const string VideoMapExtension = ".txt";
        /// <summary>
        /// GetMany lists only videos with this extension, so a ConsultationRecordVideo must be
        /// stored with this FileExtension to be read back.
        /// </summary>
        private const string VideoExtension = ".fvid";

        /// <summary>
        /// Root of all record folders; stays null until OnInitialize runs, so every path built
        /// before that call is wrong.
        /// </summary>
        private string _storageFolder;

        protected override bool IsOnCloudStorage => true;
        public override string GetRootPath => _storageFolder;

        protected override void OnInitialize()
        {
            // Each account gets its own root, so records of different accounts never share files.
            _storageFolder = Path.Combine(PlatformManager.AccountIdFolder, "ConsultationRecords");
            CreateFolderIfNotExist(_storageFolder);
        }

        /// <summary>
        /// Finds the record folders that are touched by the deleted paths, then has their mapping
        /// files rewritten before the base class does its own follow-up.
        /// </summary>
        protected override void DoSomeMappingAfterFileIsDeleted()
        {
            // Only the names of the direct subfolders are collected; each name is a record id, or
            // the upload-info folder name.
            string[] recorddirs = Directory.GetDirectories(_storageFolder);
            var All = new List<string>();
            foreach (string dir in recorddirs)
            {
                All.Add(Path.GetFileName(dir));
            }

            var recordClearCache = new List<string>();
            foreach (var item in All)
            {
                // The match is a substring test on the whole deleted path: record folder "abc"
                // matches any deleted path that contains "abc", even one in another record's
                // folder.
                if (DeleteFileList.Any(x => x.Contains(item)))
                {
                    recordClearCache.Add(item);
                }
            }

            UpdateFileMaping(recordClearCache);

            base.DoSomeMappingAfterFileIsDeleted();
        }

        /// <summary>
        /// For each affected record, drops every mapping entry whose local or remote data id equals
        /// the bare name of a deleted file, then writes the remaining entries back.
        /// </summary>
        private void UpdateFileMaping(List<string> recordClearCache)
        {
            try
            {
                // Deleted paths are reduced to names without folder or extension, so that they can
                // be compared with mapping data ids.
                IEnumerable<string> fileNames = DeleteFileList.Select(c =>
                {
                    return Path.GetFileNameWithoutExtension(c);
                });
                foreach (string recordid in recordClearCache)
                {
                    // Throws if the record folder has gone since DoSomeMappingAfterFileIsDeleted
                    // listed it; the catch below logs that and stops the remaining records.
                    string[] files = Directory.GetFiles(Path.Combine(_storageFolder, recordid));
                    // The file named exactly after the record id, with any extension, is the
                    // mapping file that SaveLocalVideoMapping writes as recordid plus ".txt".
                    string recordfile = files?.FirstOrDefault(d =>
                    {
                        return Path.GetFileNameWithoutExtension(d) == recordid;
                    });

                    // Goes through GetMany, which parses this lambda and reads the record's
                    // mapping file line by line; recordid is a captured local, which is the form
                    // GetMany needs.
                    List<ConsulationDataMapping> mapping = GetMany<ConsulationDataMapping>(x => x.Id == recordid).ToList();
                    foreach (ConsulationDataMapping item in mapping.Where(t => fileNames.Contains(t.LocalDataId) || fileNames.Contains(t.RemoteDataId)).ToList())
                    {
                        mapping.Remove(item);
                    }

                    // Without an existing mapping file nothing is written, so a record that had no
                    // mapping file never gets one here.
                    if (!string.IsNullOrEmpty(recordfile))
                    {
                        // The file must be deleted first, because Store appends to it: without the
                        // delete, the kept entries would be added a second time after the old
                        // ones.
                        File.Delete(recordfile);

                        foreach (ConsulationDataMapping data in mapping)
                        {
                            Store(data);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Errors are logged and swallowed, so a failed rewrite leaves the mapping file as
                // it was, or deleted if the failure came after File.Delete.
                Logger.WriteLineError(string.Format("Exception happens while updating file maping:{0}", e));
            }
        }

        public override T Get<T>(string key)
        {
            // Only two types are served; for any other T the method returns default(T), i.e. null
            // for reference types.
            if (typeof(T) == typeof(ConsultationReportUploadInfo))
            {
                // The key is compared with the full file name, extension included, so a caller
                // must pass something like "id.json" and not the bare id that Store and Delete
                // use.
                FileInfo finfo = GetFilesByPath(Path.Combine(_storageFolder, UploadInfoFolder)).FirstOrDefault(q => q.Name == key);
                if (finfo != null)
                {
                    ConsultationReportUploadInfo info = UploadInfoSerializer.DeSerializeConsultationUploadInfo(finfo.FullName);
                    if (info != null)
                    {
                        return info as T;
                    }
                }
            }
            if (typeof(T) == typeof(ConsultationReportInfo))
            {
                // Here the key is a record id; the newest report by file creation time is returned
                // when several exist.
                string recordPath = Path.Combine(_storageFolder, key, ReportFolder, LocalReports);
                FileInfo[] finfos = GetFilesByPath(recordPath);
                if (finfos.Length > 0)
                {
                    // ReportInfoSerializer.DeSerialize returns a ReportInfo, which is wrapped in a
                    // ConsultationReportInfo as in GetMany.
                    ReportInfo info = ReportInfoSerializer.DeSerialize(finfos.OrderByDescending(q => q.CreationTime).First().FullName);
                    if (info != null)
                    {
                        return new ConsultationReportInfo(info) as T;
                    }
                }
            }
            return default(T);
        }

        /// <summary>
        /// Only upload infos are listed, newest first; every other type returns null, not an empty
        /// sequence, so callers must check for null.
        /// </summary>
        public override IEnumerable<T> GetAll<T>()
        {
            if (typeof(T) == typeof(ConsultationReportUploadInfo))
            {
                List<ConsultationReportUploadInfo> infos = new List<ConsultationReportUploadInfo>();
                foreach (FileInfo finfo in GetFilesByPath(Path.Combine(_storageFolder, UploadInfoFolder)).OrderByDescending(q => q.CreationTime))
                {
                    ConsultationReportUploadInfo info = UploadInfoSerializer.DeSerializeConsultationUploadInfo(finfo.FullName);
                    // Files that fail to deserialize into an object are skipped, not reported.
                    if (info != null)
                    {
                        infos.Add(info);
                    }
                }
                return infos as IEnumerable<T>;
            }
            return null;
        }

        public override void Store<T>(T model)
        {
            string folder;
            // Pattern matching picks the layout from the model's runtime type; any type not listed
            // is ignored without error.
            switch (model)
            {
                case ConsultationRecordImage rt:
                    folder = Path.Combine(_storageFolder, rt.ConsultationRecordId, Images);
                    // Images and videos create their record folder on demand, so storing the first
                    // image of a record also creates the record.
                    CreateFolderIfNotExist(folder);
                    SaveLocalImage(rt, folder);
                    break;
                case ConsultationRecordVideo rt:
                    folder = Path.Combine(_storageFolder, rt.ConsultationRecordId, Videos);
                    CreateFolderIfNotExist(folder);
                    SaveLocalVideo(rt, folder);
                    break;
                case ConsulationDataMapping rt:
                    folder = Path.Combine(_storageFolder, rt.Id);
                    // Mapping lines are written only into a record folder that already exists, so
                    // a mapping stored before any image, video or report is lost.
                    if (Directory.Exists(folder))
                    {
                        CreateFolderIfNotExist(folder);
                        SaveLocalVideoMapping(rt, folder);
                    }

                    break;
                case ConsultationReportInfo rt:
                    // The record id and create time are read from the report's element values; a
                    // missing RecordId or a CreateTime that is not a DateTime throws here.
                    string recordid = rt.ElementValues[ElementTag.RecordId].GetValue().ToString();
                    folder = Path.Combine(_storageFolder, recordid, ReportFolder, LocalReports);
                    if (!Directory.Exists(folder))
                    {
                        Directory.CreateDirectory(folder);
                    }

                    DateTime ctime = (DateTime)rt.ElementValues[ElementTag.CreateTime].GetValue();
                    // The name is the create time stamped to the second as 14 digits, a hyphen,
                    // then milliseconds padded to three digits, e.g. millisecond 7 becomes "007".
                    // Delete(model) rebuilds the same name, and two reports created in the same
                    // millisecond overwrite each other.
                    string filename = string.Format("{0:yyyyMMddHHmmss}-{1:d3}", ctime, ctime.Millisecond);
                    ReportInfoSerializer.Serialize(Path.Combine(folder, filename + JsonExtension), rt);
                    break;
                case ConsultationReportUploadInfo rt:
                    // Upload info is stored once per Id in the shared upload folder, so storing
                    // the same Id again overwrites the earlier file.
                    string filepath = rt.Id;
                    folder = Path.Combine(_storageFolder, UploadInfoFolder);
                    if (!Directory.Exists(folder))
                    {
                        Directory.CreateDirectory(folder);
                    }

                    UploadInfoSerializer.Serialize(Path.Combine(folder, filepath + JsonExtension), rt);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Handles only lambdas whose body is a binary comparison with, on the right, a field read
        /// from a closure object; the field's string value becomes the record id. Everything else,
        /// including a literal string on the right, goes to base.GetMany.
        /// </summary>
        public override IEnumerable<T> GetMany<T>(Expression<Func<T, bool>> func)
        {
            Type t = typeof(T);
            // The left side and the operator of the lambda are never checked, so x => x.Id != id
            // is read the same as x => x.Id == id.
            if (t == typeof(ConsultationRecordImage) || t == typeof(LocalRemedicalRecordImage) || t == typeof(ConsultationRecordVideo) || t == typeof(ConsultationReportInfo) || t == typeof(ConsulationDataMapping))
            {
                if (func.Body is BinaryExpression b)
                {
                    if (b.Right is MemberExpression m)
                    {
                        if (m.Expression is ConstantExpression e)
                        {
                            object f = e.Value;
                            // The member is read as a field, which holds for a captured local
                            // variable: in x => x.Id == recordid the compiler's closure object
                            // carries recordid as a field.
                            string filter = (string)((FieldInfo)m.Member).GetValue(f);

                            List<T> files = new List<T>();
                            string recordPath = Path.Combine(_storageFolder, filter);
                            // Real-time record images live outside this storage root, under the
                            // account's "RealTimeRecords" folder, using the same record-id
                            // subfolder layout.
                            if (t == typeof(LocalRemedicalRecordImage))
                            {
                                recordPath = Path.Combine(Path.Combine(PlatformManager.AccountIdFolder, "RealTimeRecords"), filter);
                                if (Directory.Exists(recordPath))
                                {
                                    string folder = Path.Combine(recordPath, Images);
                                    if (Directory.Exists(folder))
                                    {
                                        List<FileInfo> finfos = new List<FileInfo>();
                                        finfos.AddRange(GetFilesByPath(folder));
                                        // Files are returned oldest first by creation time; only
                                        // ".vid" files produce items, and their thumbnails are
                                        // found as the same name with ".jpg".
                                        foreach (FileInfo finfo in finfos.OrderBy(c => c.CreationTime))
                                        {
                                            T model = default(T);
                                            if (Path.GetExtension(finfo.FullName) == ".vid")
                                            {
                                                // Replace strips every occurrence of the extension
                                                // text from the name, so "12.vid" gives the id "12".
                                                string index = finfo.Name.Replace(finfo.Extension, "");
                                                string imagepath = finfo.FullName.Replace(finfo.Extension, ImageExtension);
                                                if (File.Exists(imagepath))
                                                {
                                                    byte[] imageArr = File.ReadAllBytes(imagepath);
                                                    model = new LocalRemedicalRecordImage(index, imageArr, filter)
                                                    {
                                                        FileExtension = ImageExtension,
                                                        IsVideo = false
                                                    } as T;
                                                }
                                                else
                                                {
                                                    // A missing thumbnail is made from frame 0 of the
                                                    // video and saved, so later reads find the ".jpg"
                                                    // and skip decoding.
                                                    using (VideoPlayer video = new VideoPlayer(finfo.FullName))
                                                    {
                                                        var imagearray = video.GetFrameImage(0);
                                                        FileHelper.SaveFile(imagepath, imagearray);
                                                        model = new LocalRemedicalRecordImage(index, imagearray, filter)
                                                        {
                                                            FileExtension = ImageExtension,
                                                            IsVideo = false
                                                        } as T;
                                                    }
                                                }
                                            }
                                            if (model != null)
                                            {
                                                files.Add(model);
                                            }
                                        }
                                    }

                                    string videodir = Path.Combine(recordPath, Videos);
                                    if (Directory.Exists(videodir))
                                    {
                                        List<FileInfo> videofinfos = new List<FileInfo>();
                                        videofinfos.AddRange(GetFilesByPath(videodir));
                                        foreach (FileInfo finfo in videofinfos.OrderBy(c => c.CreationTime))
                                        {
                                            T model = default(T);
                                            // Items from the Videos folder need an existing
                                            // thumbnail; a ".vid" without a ".jpg" is skipped here
                                            // rather than decoded as in the Images folder.
                                            if (Path.GetExtension(finfo.FullName) == ".vid")
                                            {
                                                string index = finfo.Name.Replace(finfo.Extension, "");
                                                string imagepath = finfo.FullName.Replace(finfo.Extension, ImageExtension);
                                                if (File.Exists(imagepath))
                                                {
                                                    byte[] imageArr = File.ReadAllBytes(imagepath);
                                                    model = new LocalRemedicalRecordImage(index, imageArr, filter)
                                                    {
                                                        FileExtension = ImageExtension,
                                                        IsVideo = true
                                                    } as T;
                                                }
                                            }
                                            if (model != null)
                                            {
                                                files.Add(model);
                                            }
                                        }
                                    }
                                }
                            }
                            // For LocalRemedicalRecordImage this block only lists files; none of
                            // its branches build that type, so the list from above is returned
                            // unchanged.
                            if (Directory.Exists(recordPath))
                            {
                                if (t == typeof(ConsultationRecordImage))
                                {
                                    recordPath = Path.Combine(recordPath, Images);
                                }

                                if (t == typeof(ConsultationRecordVideo))
                                {
                                    recordPath = Path.Combine(recordPath, Videos);
                                }

                                if (t == typeof(ConsultationReportInfo))
                                {
                                    recordPath = Path.Combine(recordPath, ReportFolder, LocalReports);
                                }

                                // A record folder without the type's subfolder gives an empty
                                // list, not null.
                                if (Directory.Exists(recordPath))
                                {
                                    if (t == typeof(ConsultationRecordImage))
                                    {
                                        List<FileInfo> finfos = new List<FileInfo>();
                                        finfos.AddRange(GetFilesByPath(recordPath));
                                        foreach (FileInfo finfo in finfos.OrderBy(c => c.CreationTime))
                                        {
                                            T model = default(T);
                                            if (t == typeof(ConsultationRecordImage) && Path.GetExtension(finfo.FullName) == ImageExtension)
                                            {
                                                // Names have the form index or index_thumb:
                                                // "5_small.jpg" gives index "5" and thumb "small",
                                                // and "5.jpg" gives an empty thumb.
                                                string[] strs = finfo.Name.Replace(finfo.Extension, "").Split('_');
                                                string index = strs[0];
                                                string thumb = "";
                                                if (strs.Length > 1)
                                                {
                                                    thumb = strs[1];
                                                }
                                                byte[] imageArr = File.ReadAllBytes(finfo.FullName);
                                                model = new ConsultationRecordImage(index, imageArr, filter, thumb) { FileExtension = ImageExtension } as T;
                                            }
                                            if (model != null)
                                            {
                                                files.Add(model);
                                            }
                                        }
                                    }
                                    else if (t == typeof(ConsulationDataMapping))
                                    {
                                        // The mapping file sits directly in the record folder and
                                        // is named after the record id, e.g. "abc/abc.txt".
                                        string filepath = Path.Combine(recordPath, filter + VideoMapExtension);
                                        if (File.Exists(filepath))
                                        {
                                            // ReadWrite sharing lets the file be read while
                                            // SaveLocalVideoMapping may hold it open for
                                            // appending.
                                            using (FileStream fs = new FileStream(filepath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                                            using (StreamReader sr = new StreamReader(fs))
                                            {
                                                string str = null;
                                                while ((str = sr.ReadLine()) != null)
                                                {
                                                    // Each line is one mapping as written by ToString in
                                                    // SaveLocalVideoMapping; lines that Convert turns
                                                    // into null are dropped.
                                                    T mapping = ConsulationDataMapping.Convert(str) as T;
                                                    if (mapping != null)
                                                    {
                                                        files.Add(mapping);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        List<FileInfo> finfos = new List<FileInfo>();
                                        finfos.AddRange(GetFilesByPath(recordPath));
                                        foreach (FileInfo finfo in finfos.OrderBy(c => c.CreationTime))
                                        {
                                            T model = default(T);
                                            // The loop serves both videos and reports, so each
                                            // file is checked against the requested type; files of
                                            // other extensions give no item.
                                            if (t == typeof(ConsultationRecordVideo) && Path.GetExtension(finfo.FullName) == VideoExtension)
                                            {
                                                string[] strs = finfo.Name.Replace(finfo.Extension, "").Split('_');
                                                string index = strs[0];
                                                string thumb = "";
                                                if (strs.Length > 1)
                                                {
                                                    thumb = strs[1];
                                                }

                                                // The item carries the thumbnail bytes, not the
                                                // video, and FileExtension is set to the image
                                                // extension for that reason.
                                                string imagepath = finfo.FullName.Replace(finfo.Extension, ImageExtension);
                                                if (File.Exists(imagepath))
                                                {
                                                    byte[] imageArr = File.ReadAllBytes(imagepath);
                                                    model = new ConsultationRecordVideo(index, imageArr, filter, thumb) { FileExtension = ImageExtension } as T;
                                                }
                                                else
                                                {
                                                    using (VideoPlayer video = new VideoPlayer(finfo.FullName))
                                                    {
                                                        var imagearray = video.GetFrameImage(0);
                                                        FileHelper.SaveFile(imagepath, imagearray);
                                                        model = new ConsultationRecordVideo(index, imagearray, filter, thumb)
                                                        {
                                                            FileExtension = ImageExtension
                                                        } as T;
                                                    }
                                                }
                                            }
                                            else if (t == typeof(ConsultationReportInfo))
                                            {
                                                // Every file in the LocalReports folder is parsed as
                                                // a report, whatever its extension, oldest first.
                                                ReportInfo info = ReportInfoSerializer.DeSerialize(finfo.FullName);
                                                if (info != null)
                                                {
                                                    model = new ConsultationReportInfo(info) as T;
                                                }
                                            }
                                            if (model != null)
                                            {
                                                files.Add(model);
                                            }
                                        }
                                    }
                                }
                            }
                            return files;
                        }
                    }
                }
            }
            return base.GetMany(func);
        }

        /// <summary>
        /// Only reports are handled, with the same lambda form that GetMany needs; all of the
        /// record's stored reports are deleted, not one, and other types are ignored.
        /// </summary>
        public override void Delete<T>(Expression<Func<T, bool>> func)
        {
            if (typeof(T) == typeof(ConsultationReportInfo))
            {
                if (func.Body is BinaryExpression b)
                {
                    if (b.Right is MemberExpression m)
                    {
                        if (m.Expression is ConstantExpression e)
                        {
                            string filter = (string)((FieldInfo)m.Member).GetValue(e.Value);

                            string recordPath = Path.Combine(_storageFolder, filter, ReportFolder, LocalReports);
                            FileInfo[] finfos = GetFilesByPath(recordPath);
                            foreach (FileInfo finfo in finfos)
                            {
                                FileHelper.DeleteFile(finfo.FullName);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Each type clears its part in every record folder; other types do nothing.
        /// </summary>
        internal override void DeleteAll<T>()
        {
            Type t = typeof(T);
            if (t == typeof(ConsultationRecordImage))
            {
                DeleteAllLocalSubFolder(Images);
            }
            if (t == typeof(ConsultationRecordVideo))
            {
                DeleteAllLocalSubFolder(Videos);
            }
            if (t == typeof(ConsulationDataMapping))
            {
                DeleteAllMapping();
            }
        }

        /// <summary>
        /// Removes every file lying directly in each record folder, which includes the mapping file
        /// and any other loose file, but keeps the subfolders and the folders themselves.
        /// </summary>
        private void DeleteAllMapping()
        {
            if (Directory.Exists(_storageFolder))
            {
                string[] folders = Directory.GetDirectories(_storageFolder);
                foreach (var item in folders)
                {
                    DeleteFolder(item, string.Empty);
                }
            }
        }

        /// <summary>
        /// Removes the named subfolder, e.g. "Images", from every record folder, together with each
        /// record folder it leaves empty.
        /// </summary>
        private void DeleteAllLocalSubFolder(string subFolder)
        {
            if (Directory.Exists(_storageFolder))
            {
                string[] folders = Directory.GetDirectories(_storageFolder);
                foreach (var item in folders)
                {
                    DeleteFolder(item, subFolder);
                }
            }
        }

        /// <summary>
        /// With an empty subFolder only the folder's own files are deleted and the method returns
        /// before any directory is removed.
        /// </summary>
        private void DeleteFolder(string folder, string subFolder)
        {
            string f = Path.Combine(folder, subFolder);
            if (string.IsNullOrEmpty(subFolder))
            {
                var subs = Directory.GetFiles(folder);
                foreach (var item in subs)
                {
                    FileHelper.DeleteFile(item);
                }
                return;
            }

            if (Directory.Exists(f))
            {
                var imgs = Directory.GetFiles(f);
                foreach (var item in imgs)
                {
                    FileHelper.DeleteFile(item);
                }

                if (Directory.Exists(f))
                {
                    // Directory.Delete without the recursive flag throws if the subfolder still
                    // holds a nested folder.
                    Directory.Delete(f);
                }

                // The record folder is removed only when no file or folder is left in it, so a
                // record that still has videos or reports survives clearing its images.
                if (Directory.GetFileSystemEntries(folder).Count() == 0)
                {
                    Directory.Delete(folder);
                }
            }
        }

        public override void Delete<T>(string id)
        {
            if (typeof(T) == typeof(ConsultationReportUploadInfo))
            {
                // The id is the bare Id that Store used, with ".json" added here.
                FileHelper.DeleteFile(Path.Combine(_storageFolder, UploadInfoFolder, id) + JsonExtension);
            }
        }

        public override void Delete<T>(T model)
        {
            // The report's file name is rebuilt from its record id and create time in the same
            // format Store uses, so only a report with unchanged values finds its file.
            if (typeof(T) == typeof(ConsultationReportInfo))
            {
                if (model is ConsultationReportInfo rt)
                {
                    string recordid = rt.ElementValues[ElementTag.RecordId].GetValue().ToString();
                    string folder = Path.Combine(_storageFolder, recordid, ReportFolder, LocalReports);
                    DateTime ctime = (DateTime)rt.ElementValues[ElementTag.CreateTime].GetValue();
                    string filename = string.Format("{0:yyyyMMddHHmmss}-{1:d3}", ctime, ctime.Millisecond);
                    FileHelper.DeleteFile(Path.Combine(folder, filename + JsonExtension));
                }
            }

            // This check uses the model's runtime type, unlike the report check above, which uses
            // T.
            if (model is LocalRemedicalRecordImage examImage)
            {
                DelteLocalImage(examImage);
            }
        }

        /// <summary>
        /// Deletes both the ".vid" file and its ".jpg" thumbnail from the real-time record folder,
        /// choosing Videos or Images by IsVideo.
        /// </summary>
        private void DelteLocalImage(LocalRemedicalRecordImage examImage)
        {
            string folder = Path.Combine(Path.Combine(PlatformManager.AccountIdFolder, "RealTimeRecords"), examImage.ConsultationRecordId);
            if (examImage.IsVideo)
            {
                folder = Path.Combine(folder, Videos);
            }
            else
            {
                folder = Path.Combine(folder, Images);
            }

            FileHelper.DeleteFile(Path.Combine(folder, examImage.Id + ".vid"));
            FileHelper.DeleteFile(Path.Combine(folder, examImage.Id + ImageExtension));
        }

        private void SaveLocalImage(ConsultationRecordImage image, string folder)
        {
            // A dot is added when the extension has none, so "jpg" and ".jpg" both give "id.jpg".
            string extension = image.FileExtension.Contains(".") ? image.FileExtension : "." + image.FileExtension;
            string filepath = Path.Combine(folder, image.Id) + extension;
            var bytes = image.ImageBytes;

            FileHelper.SaveFile(filepath, bytes);
        }

        private void SaveLocalVideo(ConsultationRecordVideo video, string folder)
        {
            // Unlike images, the video extension is used as given, so it must already start with a
            // dot.
            string filepath = Path.Combine(folder, video.Id + video.FileExtension);
            var bytes = video.ImageBytes;

            FileHelper.SaveFile(filepath, bytes);
            // The thumbnail is made right after the save from frame 0 and stored as id.jpg, which
            // is the file GetMany reads for videos.
            using (VideoPlayer player = new VideoPlayer(filepath))
            {
                var thumb = player.GetFrameImage(0);
                FileHelper.SaveFile(Path.Combine(folder, video.Id + ImageExtension), thumb);
            }
        }

        private void SaveLocalVideoMapping(ConsulationDataMapping consulationMapping, string folder)
        {
            // The file is named after the mapping's Id, which is the record id, so all mappings of
            // a record share one file.
            string filepath = Path.Combine(folder, consulationMapping.Id + VideoMapExtension);
            string data = consulationMapping.ToString();
            // Append mode adds one line per stored mapping and never removes old ones;
            // UpdateFileMaping deletes the file before it writes the remaining entries back.
            using (FileStream fs = new FileStream(filepath, FileMode.Append, FileAccess.Write, FileShare.ReadWrite))
            using (StreamWriter sw = new StreamWriter(fs))
            {
                sw.WriteLine(data);
            }
        }
    }
}
