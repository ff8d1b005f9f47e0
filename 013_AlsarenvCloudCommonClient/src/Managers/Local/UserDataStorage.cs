/*
 * Keeps exam-record images on disk under the user data folder, with one folder per exam record and
 * one subfolder per image type. Store sends each image model to SaveAIImage or SaveLocalImage by
 * its runtime type. GetMany takes the exam record id out of the query expression and rebuilds
 * models from the files it finds there. Delete removes the file and then hands the model to the
 * base class. The root is set in OnInitialize and held in a static field, so OnInitialize must run
 * before any store, read or delete. AI diagnosis images carry an eight-byte trailer that
 * SaveAIImage appends and GetMany strips off.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Linq.Expressions;
using System.Reflection;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Storage;

namespace Alsaren.vCloud.Common.Client.Managers.Local
{
    internal class UserDataStorage : StorageBase
    {
        #region

        /// <summary>
        /// Static, so every instance shares the same root; it is null until OnInitialize assigns
        /// it.
        /// </summary>
        static string _storageFolder;

        /// <summary>
        /// Each value equals its own name through nameof, so these are also the literal folder
        /// names on disk. ExamRecord is the top level, and the others are per-type subfolders
        /// inside each exam record folder.
        /// </summary>
        const string ScanImage = nameof(ScanImage);
        const string ExamRecord = nameof(ExamRecord);
        const string ObGraph = nameof(ObGraph);
        const string WorkSheet = nameof(WorkSheet);
        const string AIDiagnosisImages = nameof(AIDiagnosisImages);
        const string CarotidAIMeasureImages = nameof(CarotidAIMeasureImages);

        #endregion

        protected override bool IsOnCloudStorage => false;

        public override string GetRootPath => _storageFolder;


        protected override void OnInitialize()
        {
            // Only the top-level ExamRecord folder is created here; the per-record and per-type
            // folders are made on the first store for that record.
            _storageFolder = PlatformManager.UserDataFolder;
            var examFolder = Path.Combine(_storageFolder, ExamRecord);
            CreateFolderIfNotExist(examFolder);

        }

        #region Store & Get & Delete Methods

        // User data is read by exam record through GetMany; single-key and whole-type reads are not kept.
        public override T Get<T>(string key)
        {
            throw new NotSupportedException();
        }

        public override IEnumerable<T> GetAll<T>()
        {
            throw new NotSupportedException();
        }


        /// <summary>
        /// Expects a predicate whose body is a binary comparison with a captured variable on the
        /// right, e.g. x =&gt; x.ExamRecordId == id, where id is a local variable. The compiler
        /// holds that local in a closure object, which appears here as a ConstantExpression whose
        /// field holds the id. The left side is never inspected. Any other expression shape, or a T
        /// outside the five image types, goes to base.GetMany.
        /// </summary>
        public override IEnumerable<T> GetMany<T>(Expression<Func<T, bool>> func)
        {
            Type type = typeof(T);
            if (type == typeof(LocalExamImage) || type == typeof(AIDiagnosisImage) || type == typeof(ObGraphImage) || type == typeof(WorkSheetImage) || type == typeof(CarotidAIMeasureImage))
            {
                BinaryExpression body = func.Body as BinaryExpression;
                if (body != null && body.Right is MemberExpression rightE)
                {
                    ConstantExpression rightLexp = rightE.Expression as ConstantExpression;
                    if (rightLexp != null)
                    {
                        var obj = rightLexp.Value;
                        // Reads the captured field from the closure object, and that value becomes
                        // a folder name: an id of 42 reads ExamRecord/42/<type folder>.
                        var examRecordId = (string)((FieldInfo)rightE.Member).GetValue(obj); //获取检查单Id,作为文件夹的名称
                        var models = new List<T>();
                        var examImageFolder = Path.Combine(Path.Combine(_storageFolder, ExamRecord), examRecordId);
                        // A missing record folder or type folder returns an empty list instead of
                        // falling back to the base class.
                        if (Directory.Exists(examImageFolder))
                        {
                            // The subfolder chosen for each type must match the one Store uses for
                            // the same type, or stored files will not be found.
                            if (type == typeof(AIDiagnosisImage))
                                examImageFolder = Path.Combine(examImageFolder, AIDiagnosisImages);
                            else if (type == typeof(ObGraphImage))
                                examImageFolder = Path.Combine(examImageFolder, ObGraph);
                            else if (type == typeof(WorkSheetImage))
                                examImageFolder = Path.Combine(examImageFolder, WorkSheet);
                            else if (type == typeof(LocalExamImage))
                                examImageFolder = Path.Combine(examImageFolder, ScanImage);
                            else if (type == typeof(CarotidAIMeasureImage))
                                examImageFolder = Path.Combine(examImageFolder, CarotidAIMeasureImages);
                            if (Directory.Exists(examImageFolder))
                            {
                                // Each file in the folder becomes one model named by its file
                                // name. If the id contained a token separator at save time, that
                                // name is only the TokenId part.
                                var images = Directory.GetFiles(examImageFolder);
                                foreach (var imgPath in images)
                                {
                                    T item = default(T);
                                    var imgName = Path.GetFileName(imgPath);
                                    byte[] imgBytes = System.IO.File.ReadAllBytes(imgPath);
                                    if (type == typeof(AIDiagnosisImage))
                                    {
                                        // Files of eight bytes or fewer leave item null and are
                                        // skipped, including the empty file SaveAIImage writes
                                        // when building its data fails. For example, a 1,000-byte
                                        // file gives 992 pixel bytes, and bytes 992 to 999 are
                                        // read as the double.
                                        if (imgBytes.Length > 8)
                                        {
                                            var doubleValue = BitConverter.ToDouble(imgBytes.Skip(imgBytes.Length - 8).ToArray(), 0);
                                            var eachStepChangePixelFromOriToTarget = imgBytes.Take(imgBytes.Length - 8).ToArray();
                                            item = new AIDiagnosisImage(imgName, eachStepChangePixelFromOriToTarget, examRecordId, doubleValue) as T;
                                        }
                                    }
                                    else if (type == typeof(ObGraphImage))
                                    {
                                        item = new ObGraphImage(imgName, imgBytes, examRecordId) as T;
                                    }
                                    else if (type == typeof(WorkSheetImage))
                                        item = new WorkSheetImage(imgName, imgBytes, examRecordId) as T;
                                    else if (type == typeof(LocalExamImage))
                                        item = new LocalExamImage(imgName, imgBytes, examRecordId) as T;
                                    else if (type == typeof(CarotidAIMeasureImage))
                                        item = new CarotidAIMeasureImage(imgName, imgBytes, examRecordId) as T;
                                    if (item != null)
                                    {
                                        models.Add(item);
                                    }
                                }

                            }
                        }

                        return models;
                    }
                }
            }

            // Only LocalExamImage files are removed from disk here, each from the subfolder of
            // its image type; the base delete still runs afterwards.
            return base.GetMany(func);

        }


        /// <summary>
        /// The three subtypes are tested before LocalExamImage because each is passed to
        /// DelteLocalImage as a LocalExamImage, so a LocalExamImage test placed first would catch
        /// them all. Models matching none of the four types only reach base.Delete.
        /// </summary>
        public override void Delete<T>(T model)
        {
            if (model is ObGraphImage obGraphImage)
                this.DelteLocalImage(obGraphImage, ObGraph);
            else if (model is WorkSheetImage workSheetImage)
                this.DelteLocalImage(workSheetImage, WorkSheet);
            else if (model is CarotidAIMeasureImage carotidAIMeasureImage)
                this.DelteLocalImage(carotidAIMeasureImage, CarotidAIMeasureImages);
            else if (model is LocalExamImage localExamImage)
                this.DelteLocalImage(localExamImage, ScanImage);

            base.Delete(model);
        }

        /// <summary>
        /// Builds the path ExamRecord/{ExamRecordId}/{subfolder}/{Id} from the model's whole Id.
        /// </summary>
        private void DelteLocalImage(LocalExamImage examImage, string scanImage)
        {
            FileHelper.DeleteFile(Path.Combine(Path.Combine(_storageFolder, ExamRecord), examImage.ExamRecordId, scanImage, examImage.Id));

        }

        /// <summary>
        /// Order matters here as it does in Delete: AIDiagnosisImage is tried first because it
        /// needs the pixel-length trailer, and LocalExamImage comes last. Other model types are
        /// ignored, and base Store is not called.
        /// </summary>
        public override void Store<T>(T model)
        {
            if (model is AIDiagnosisImage aiDiagnosisImage)
                SaveAIImage(aiDiagnosisImage, AIDiagnosisImages);
            else if (model is ObGraphImage obGraphImage)
                SaveLocalImage(obGraphImage, ObGraph);
            else if (model is WorkSheetImage workSheetImage)
                SaveLocalImage(workSheetImage, WorkSheet);
            else if (model is CarotidAIMeasureImage carotidAIMeasureImage)
                SaveLocalImage(carotidAIMeasureImage, CarotidAIMeasureImages);
            else if (model is LocalExamImage localExamImage)
                SaveLocalImage(localExamImage, ScanImage);
        }

        private void SaveAIImage(AIDiagnosisImage aiExamImage, string subFolder)
        {
            var examRecordId = aiExamImage.ExamRecordId;
            var workFolder = Path.Combine(_storageFolder, ExamRecord, examRecordId);
            CreateFolderIfNotExist(workFolder);
            var subFolderName = Path.Combine(workFolder, subFolder);
            CreateFolderIfNotExist(subFolderName);

            var fileId = aiExamImage.Id;
            // 图片ID格式 ： TokenId+[ {Extension} ] 有时候需要分开两个部分，获取TokenId
            if (fileId.Contains(FileTokenInfo.TokenSplitor[0]))
            {
                FileTokenInfo tInfo = new FileTokenInfo(fileId);
                if (tInfo != null)
                {
                    fileId = tInfo.TokenId;
                }
            }
            var imgFullName = Path.Combine(subFolderName, fileId);

            byte[] data = aiExamImage.ImageBytes;
            // Null image bytes mean no file is written at all, although the folders have already
            // been created.
            if (data != null)
            {
                var writeData = new byte[0];
                try
                {
                    var pixelLengthBytes = BitConverter.GetBytes(aiExamImage.PixelLength);
                    using (MemoryStream memoryStream = new MemoryStream(data.Length + pixelLengthBytes.Length))
                    {
                        //写入AI数据
                        memoryStream.Write(data, 0, data.Length);
                        memoryStream.Write(pixelLengthBytes, 0, pixelLengthBytes.Length);
                        writeData = memoryStream.ToArray();
                    }
                }
                catch (Exception e)
                {
                    // After an exception, writeData stays as the empty array, so a zero-length
                    // file is still saved, and GetMany later skips it.
                    Logger.WriteLineError("Save ai image fail," + e?.ToString());
                }
                FileHelper.SaveFile(imgFullName, writeData);
            }


        }

        private void SaveLocalImage(LocalExamImage localExamImage, string subFolder)
        {
            var examRecordId = localExamImage.ExamRecordId;
            var workFolder = Path.Combine(_storageFolder, ExamRecord, examRecordId);
            CreateFolderIfNotExist(workFolder);
            var subFolderName = Path.Combine(workFolder, subFolder);
            CreateFolderIfNotExist(subFolderName);
            // A null or empty Id only logs an error and saves nothing.
            if (!string.IsNullOrEmpty(localExamImage.Id))
            {
                // An Id containing the token separator is saved under its TokenId part, the same
                // way SaveAIImage does it.
                if (localExamImage.Id.Contains(FileTokenInfo.TokenSplitor[0]))
                {
                    FileTokenInfo tInfo = new FileTokenInfo(localExamImage.Id);
                    if (tInfo != null)
                    {
                        string fileId = tInfo.TokenId;
                        var imgFullName = Path.Combine(subFolderName, fileId);
                        byte[] data = localExamImage.ImageBytes;
                        FileHelper.SaveFile(imgFullName, data);
                    }
                }
                else
                {
                    string fileId = localExamImage.Id;
                    var imgFullName = Path.Combine(subFolderName, fileId);
                    byte[] data = localExamImage.ImageBytes;
                    FileHelper.SaveFile(imgFullName, data);
                }
            }
            else
            {
                Logger.WriteLineError("No kicak exam image id");
            }

        }

        #endregion

    }
}
