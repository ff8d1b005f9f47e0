/*
 * Keeps exam records on disk under a per-account "ExamRecords" folder, with one subfolder per exam
 * record id. Store writes ExamData as UTF-8 JSON into an "ExamDataInfoes" subfolder and writes
 * image models as raw bytes into a subfolder chosen by their runtime type; any other type is not
 * written. GetMany reverses this by taking the record id from the query expression, reading every
 * file in the matching subfolder and rebuilding the models. Unmatched types and query shapes go to
 * StorageBase. OnInitialize must run first, because every path is built from the static root it
 * sets.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq.Expressions;
using System.Reflection;
using System.Text;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Local;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Local
{
    internal class ExamRecordStorage : StorageBase
    {
        /// <summary>
        /// Root of all record folders, shared by instances and the static helper; it stays null
        /// until OnInitialize runs, and Path.Combine then throws ArgumentNullException.
        /// </summary>
        private static string _storageFolder;
        /// <summary>
        /// Per-record subfolder that holds downloaded data files, grouped by exam data id; GetMany
        /// uses the same name to enumerate DownloadedExamDataInfo.
        /// </summary>
        private static string DownloadExamDataFilesFolder = "ExamDataFiles";
        private const string ObGraph = "ObGraph";
        private const string WorkSheet = "WorkSheet";
        private const string ScanImage = "ScanImage";
        private const string AIDiagnosisImages = "AIDiagnosisImages";
        /// <summary>
        /// Builds and creates root/examRecordId/ExamDataFiles/examDataId, the same layout GetMany
        /// walks for DownloadedExamDataInfo, so files saved here are found by that query.
        /// </summary>
        public static string GetDownloadExamDataFilesStorgeFolder(string examRecordId,string examDataId)
        {
            var folder = Path.Combine(_storageFolder, examRecordId, DownloadExamDataFilesFolder, examDataId);
            if(!Directory.Exists(folder))
            {
                Directory.CreateDirectory(folder);
            }
            return folder;
        }

        protected override void OnInitialize()
        {
            _storageFolder = Path.Combine(PlatformManager.AccountIdFolder, "ExamRecords");

            CreateFolderIfNotExist(_storageFolder);
        }

        /// <summary>
        /// The base storage always runs; ExamData lists are then also written one by one through
        /// Store, so each item gets its own JSON file.
        /// </summary>
        public override void StoreMany<T>(IList<T> models) {
            base.StoreMany(models);

            var t = typeof(T);
            if(t == typeof(ExamData))
            {
                foreach(var e in models)
                {
                    Store(e);
                }
            }
        }

        /// <summary>
        /// Dispatches on the runtime type, and any unmatched type is silently ignored. Each image
        /// type is passed to SaveLocalImage as a LocalExamImage, so the specific casts come first;
        /// testing LocalExamImage first would send every image to ScanImage.
        /// </summary>
        public override void Store<T>(T model)
        {
            var examData = model as ExamData;
            if(examData != null)
            {
                var examDataInfoFolder = Path.Combine(_storageFolder, examData.ExamRecordId, "ExamDataInfoes");
                CreateFolderIfNotExist(examDataInfoFolder);
                // The file is named by examData.Id with no extension, and a later Store with the
                // same Id replaces it through the same path.
                var jsonValue = JsonHelper.SerializerToJsonString(model);
                var bytes = new UTF8Encoding().GetBytes(jsonValue);
                var path = Path.Combine(examDataInfoFolder, examData.Id);
                FileHelper.SaveFile(path, bytes);
            } else {
                var aiDiagnosisImage = model as AIDiagnosisImage;
                if(aiDiagnosisImage != null)
                {
                    SaveLocalImage(aiDiagnosisImage, AIDiagnosisImages);
                } else
                {
                    var obGraphImage = model as ObGraphImage;
                    if(obGraphImage != null)
                    {
                        SaveLocalImage(obGraphImage, ObGraph);
                    }
                    else
                    {
                        var workSheetImage = model as WorkSheetImage;
                        if(workSheetImage != null)
                        {
                            SaveLocalImage(workSheetImage, WorkSheet);
                        }
                        else
                        {
                            var localExamImage = model as LocalExamImage;
                            if(localExamImage != null)
                            {
                                SaveLocalImage(localExamImage, ScanImage);
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Writes ImageBytes to root/ExamRecordId/subFolder/Id, creating both folder levels first;
        /// for example, an ObGraphImage with record "R1" and Id "a.png" lands in R1/ObGraph/a.png.
        /// </summary>
        private void SaveLocalImage(LocalExamImage localExamImage, string subFolder)
        {
            var recordFolder = Path.Combine(_storageFolder, localExamImage.ExamRecordId);
            CreateFolderIfNotExist(recordFolder);
            recordFolder = Path.Combine(recordFolder, subFolder);
            CreateFolderIfNotExist(recordFolder);
            var path = Path.Combine(recordFolder, localExamImage.Id);
            var bytes = localExamImage.ImageBytes;
            FileHelper.SaveFile(path, bytes);
        }

        /// <summary>
        /// Only handles a predicate shaped like x =&gt; x.Something == capturedVariable. The
        /// right-hand closure field is read as the record id, and the left side and operator are
        /// never checked, so no per-item filtering happens. Any other shape or type falls through
        /// to base.GetMany.
        /// </summary>
        public override IEnumerable<T> GetMany<T>(Expression<Func<T,bool>> func)
        {
            var t = typeof(T);
            if (t == typeof(LocalExamImage) || t == typeof(AIDiagnosisImage) || t == typeof(ObGraphImage) || t == typeof(WorkSheetImage) || t == typeof(ExamData) || t==typeof(DownloadedExamDataInfo))
            {
                var binaryExpression = func.Body as BinaryExpression;
                if(binaryExpression != null)
                {
                    var memberExpression = binaryExpression.Right as MemberExpression;
                    if(memberExpression !=  null)
                    {
                        var constexpression = memberExpression.Expression as ConstantExpression;
                        if(constexpression != null)
                        {
                            var target = constexpression.Value;
                            // The closure's captured variable is a field on the compiler-generated
                            // display object, and the cast to string assumes the captured value is
                            // a string id.
                            var fieldInfo = (FieldInfo)memberExpression.Member;
                            var local_value = (string)fieldInfo.GetValue(target);
                            var result = new List<T>();
                            var folder = Path.Combine(_storageFolder, local_value);
                            // A missing record folder yields an empty list rather than a base
                            // query.
                            if(Directory.Exists(folder))
                            {
                                // ExamData and the image types map to separate subfolders, so each
                                // call reads exactly one folder, for example R1/ExamDataInfoes for
                                // ExamData or R1/ScanImage for LocalExamImage.
                                if(t == typeof(ExamData))
                                {
                                    folder = Path.Combine(folder, "ExamDataInfoes");
                                }
                                if(t == typeof(AIDiagnosisImage))
                                {
                                    folder = Path.Combine(folder, AIDiagnosisImages);
                                } else if(t == typeof(ObGraphImage))
                                {
                                    folder = Path.Combine(folder, ObGraph);
                                } else if (t == typeof(WorkSheetImage))
                                {
                                    folder = Path.Combine(folder, WorkSheet);
                                } else if (t == typeof(LocalExamImage))
                                {
                                    folder = Path.Combine(folder, ScanImage);
                                }else if(t==typeof(DownloadedExamDataInfo))
                                {
                                    folder = Path.Combine(folder, DownloadExamDataFilesFolder);
                                }
                                if(Directory.Exists(folder))
                                {
                                    // Downloaded files form a two-level tree: each subfolder name
                                    // becomes ExamDataId, and each file inside becomes one entry
                                    // whose Id is the file name without its extension. For
                                    // example, R1/ExamDataFiles/D7/report.pdf gives Id "report",
                                    // ExamDataId "D7".
                                    if(t == typeof(DownloadedExamDataInfo))
                                    {
                                        var examDataFolders = Directory.GetDirectories(folder);
                                        foreach(var examDataFolder in examDataFolders)
                                        {
                                            var examDataId = Path.GetFileName(examDataFolder);
                                            var dataFiles = Directory.GetFiles(examDataFolder);
                                            foreach(var dataFile in dataFiles)
                                            {
                                                result.Add(new DownloadedExamDataInfo
                                                {
                                                    Id = Path.GetFileNameWithoutExtension(dataFile),
                                                    ExamDataId = examDataId,
                                                    ExamRecordId = local_value,
                                                    FilePath = dataFile
                                                } as T);
                                            }
                                        }
                                        return result;
                                    }
                                    var files = Directory.GetFiles(folder);
                                    foreach(var file in files)
                                    {
                                        // Stays null for a type that has no branch below, so such
                                        // files are skipped by the null check.
                                        T r = default(T);
                                        if (t == typeof(ExamData))
                                        {
                                            try
                                            {
                                                using (var sr = new StreamReader(file))
                                                {
                                                    var json = sr.ReadToEnd();
                                                    r = JsonHelper.DeserializerJsonResult<ExamData>(json) as T;
                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                                // One unreadable file moves all ExamData files of
                                                // the record aside and returns an empty list, even
                                                // if other files were valid, so the next read starts
                                                // from an empty folder.
                                                Logger.WriteLineError($"Get ExamData error, File {file} convert to ExamData failed：{ex}");
                                                BackupFolder(folder);
                                                return new List<T>(0);
                                        }
                                        } else
                                        {
                                            // The stored file name is passed back as the image
                                            // name, so it round-trips with the Id used when
                                            // saving.
                                            var name = Path.GetFileName(file);
                                            var buffers = File.ReadAllBytes(file);
                                            if(t == typeof(AIDiagnosisImage))
                                            {
                                                r = new AIDiagnosisImage(name, buffers, local_value) as T;
                                            }else if(t==typeof(ObGraphImage))
                                            {
                                                r = new ObGraphImage(name, buffers, local_value) as T;
                                            }
                                            else if (t == typeof(WorkSheetImage))
                                            {
                                                r = new WorkSheetImage(name, buffers, local_value) as T;
                                            }
                                            else if (t == typeof(LocalExamImage))
                                            {
                                                r = new LocalExamImage(name, buffers, local_value) as T;
                                            }
                                        }
                                        if(r != null)
                                        {
                                            result.Add(r);
                                        }
                                    }
                                }
                            }
                            return result;
                        }
                    }
                }
            }
            return base.GetMany(func);
        }

        /// <summary>
        /// Moves every file into a sibling folder named with "_BackUp" appended, for example
        /// ExamDataInfoes to ExamDataInfoes_BackUp. A file already there with the same name is
        /// deleted first so File.Move does not fail; subdirectories are not moved.
        /// </summary>
        private void BackupFolder(string folder)
        {
            var newFolder = folder + "_BackUp";
            if (!Directory.Exists(newFolder))
            {
                Directory.CreateDirectory(newFolder);
            }
            var files = new List<string>(Directory.GetFiles(folder));
            files.ForEach(a => {
                var n = Path.Combine(newFolder, Path.GetFileName(a));
                if (File.Exists(n))
                {
                    File.Delete(n);
                }
                File.Move(a, n);
            });
            Logger.WriteLineInfo("Move file from foler " + folder + " to " + newFolder);
        }
        /// <summary>
        /// Recursively removes the whole record folder, including ExamData JSON, all image
        /// subfolders and downloaded files. An unknown id does nothing.
        /// </summary>
        public void DeleteExamDatas(string recordId)
        {
            var recordFolder = Path.Combine(_storageFolder, recordId);
            if(Directory.Exists(recordFolder))
            {
                DirectoryInfo di = new DirectoryInfo(recordFolder);
                di.Delete(true);
            }
        }
        /// <summary>
        /// Only LocalExamImage gets file-based clearing; every other type, including ExamData, is
        /// cleared by the base storage alone.
        /// </summary>
        internal override void DeleteAll<T>()
        {
            var t = typeof(T);
            if(t == typeof(LocalExamImage))
            {
                DeleteAllLocalExamImage();
            } else
            {
                base.DeleteAll<T>();
            }
        }
        /// <summary>
        /// Clears the four image subfolders of every record at once, because the image subtypes
        /// share the LocalExamImage base, while ExamData JSON and downloaded files are left in
        /// place.
        /// </summary>
        private void DeleteAllLocalExamImage()
        {
            if(Directory.Exists(_storageFolder))
            {
                var recordFolders = Directory.GetDirectories(_storageFolder);
                foreach(var recordFolder in recordFolders)
                {
                    DeleteFolder(recordFolder, ObGraph);
                    DeleteFolder(recordFolder, WorkSheet);
                    DeleteFolder(recordFolder, ScanImage);
                    DeleteFolder(recordFolder, AIDiagnosisImages);
                }
            }
        }

        /// <summary>
        /// Deletes only the files directly inside folder/subFolder; the folder itself and any
        /// nested directories remain, and a missing folder is skipped.
        /// </summary>
        private void DeleteFolder(string folder, string subFolder)
        {
            var inner = Path.Combine(folder, subFolder);
            if (Directory.Exists(inner))
            {
                var files = Directory.GetFiles(inner);
                foreach (var file in files)
                {
                    FileHelper.DeleteFile(file);
                }
            }
        }
    }
}
