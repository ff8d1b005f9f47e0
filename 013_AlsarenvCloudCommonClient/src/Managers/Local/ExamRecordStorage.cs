/*
 * Stores exam record data as files under the account's ExamRecords folder, with one subfolder per
 * exam record id. Exam data is saved as JSON in {recordId}/ExamDataInfoes. Images are read from
 * sibling subfolders such as ScanImage, ObGraph or AIDiagnosisImages, and downloaded files sit in
 * {recordId}/ExamDataFiles/{examDataId}. GetMany takes the record id from the filter expression to
 * find the folder and builds models from the files in it, and unmatched calls fall back to
 * StorageBase. The folder path is static, so the static helper and every instance share whatever
 * the last OnInitialize set.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Text;
using Newtonsoft.Json;
using Alsaren.IUS.Common.Interfaces;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Common.Enums;
using Alsaren.vCloud.Common.Client.Helpers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;


namespace Alsaren.vCloud.Common.Client.Managers.Local
{
	internal class ExamRecordStorage : StorageBase
	{
		/// <summary>
		/// Static and assigned in OnInitialize, so it is null until some instance has been
		/// initialized.
		/// </summary>
		private static string _storageFolder;
		protected override bool IsOnCloudStorage => true;
		public override string GetRootPath => _storageFolder;

		private static string DownloadExamDataFilesFolder = "ExamDataFiles";


		private const string ObGraph = "ObGraph";
		private const string WorkSheet = "WorkSheet";
		private const string ScanImage = "ScanImage";
		private const string AIDiagnosisImages = "AIDiagnosisImages";
		private const string CarotidAIMeasureImages = "CarotidAIMeasureImages";


		/// <summary>
		/// Builds ExamRecords/{examRecordId}/ExamDataFiles/{examDataId} and creates it if needed.
		/// GetMany reads this same layout for DownloadedExamDataInfo.
		/// </summary>
		public static string GetDownloadExamDataFilesStorgeFolder(string examRecordId, string examDataId)
		{
            string finalStorageFolder = Path.Combine(_storageFolder, examRecordId, DownloadExamDataFilesFolder, examDataId);
            if (!Directory.Exists(finalStorageFolder))
            {
                Directory.CreateDirectory(finalStorageFolder);
            }

            return finalStorageFolder;
        }

		protected override void OnInitialize()
		{
			_storageFolder = Path.Combine(PlatformManager.AccountIdFolder, "ExamRecords");
			CreateFolderIfNotExist(_storageFolder);
		}

		public override void StoreMany<T>(IList<T> models)
		{
			// The base store runs first for every type, and ExamData models are then also written
			// as JSON files by Store.
			base.StoreMany(models);
			//ExamData 需要注意特殊格式的保存方式。
			var type = typeof(T);
			if (type == typeof(ExamData))
			{
				foreach (var model in models)
				{
					Store(model);
				}
			}
		}

		public override bool CanDelete(FileInfo fileInfo)
		{
			// Only files whose path contains ExamDataFiles, meaning downloaded exam data files,
			// are reported as deletable.
			return fileInfo.FullName.Contains(DownloadExamDataFilesFolder);
		}

		public override void Store<T>(T model)
		{
			// This override stores only ExamData and does nothing for other models.
			if (model is ExamData examData)
			{

				string examRecordFolder = Path.Combine(_storageFolder, examData.ExamRecordId, "ExamDataInfoes");

				CreateFolderIfNotExist(examRecordFolder);

				// With TypeNameHandling.Auto, type names are written for values whose runtime type
				// differs from the declared one. GetMany reads with the same setting, so derived
				// types come back as they were stored.
				var jsonString = NewtonJsonHelper.SerializerToJsonString(model, false, TypeNameHandling.Auto);

				UTF8Encoding utf8Encoding = new UTF8Encoding();

				var datas = utf8Encoding.GetBytes(jsonString);

				// The file name is the ExamData Id with no extension.
				FileHelper.SaveFile(Path.Combine(examRecordFolder,examData.Id),datas);
			}
		}



		public override T Get<T>(string key)
		{
			throw new NotSupportedException();
		}

		public override IEnumerable<T> GetAll<T>()
		{
			throw new NotSupportedException();
		}

		public override IEnumerable<T> GetMany<T>(Expression<Func<T, bool>> func)
		{
			Type type = typeof(T);

			if (type == typeof(LocalExamImage) || type == typeof(AIDiagnosisImage) || type == typeof(ObGraphImage) ||
				type == typeof(WorkSheetImage) || type == typeof(ExamData) || type == typeof(DownloadedExamDataInfo)
				|| type == typeof(CarotidAIMeasureImage))
			{
				// Handles only a filter shaped like x => x.Something == capturedVariable. The
				// right operand must be a field on a closure object, as a captured local produces,
				// and its string value is taken as the exam record id. A literal on the right, or
				// any other shape, falls through to base.GetMany.
				if (func.Body is BinaryExpression expressionFunctionBody)
				{
					if (expressionFunctionBody.Right is MemberExpression memberExpressionY)
					{
						if (memberExpressionY.Expression is ConstantExpression constantExpressionY)
						{
							var headerY = constantExpressionY.Value;
							// The left operand and the operator are not inspected, so the captured
							// value always names the record folder.
							var keyDatas = (string)((FieldInfo)memberExpressionY.Member).GetValue(headerY);

							List<T> rsult = new List<T>();
							string storageFolder = Path.Combine(_storageFolder, keyDatas);

							// A missing record folder, or a missing type subfolder, gives an empty
							// list.
							if (Directory.Exists(storageFolder))
							{
								if (type == typeof(ExamData))
								{
									storageFolder = Path.Combine(storageFolder, "ExamDataInfoes");
								}

								//读取一个storage
								if (type == typeof(AIDiagnosisImage))
								{
									storageFolder = Path.Combine(storageFolder, AIDiagnosisImages);
								}
								else if (type == typeof(ObGraphImage))
								{
									storageFolder = Path.Combine(storageFolder, ObGraph);
								}
								else if (type == typeof(WorkSheetImage))
								{
									storageFolder = Path.Combine(storageFolder, WorkSheet);
								}
								else if (type == typeof(LocalExamImage))
								{
									storageFolder = Path.Combine(storageFolder, ScanImage);
								}
								else if (type == typeof(DownloadedExamDataInfo))
								{
									storageFolder = Path.Combine(storageFolder, DownloadExamDataFilesFolder);
								}
								else if (type == typeof(CarotidAIMeasureImage))
								{
									storageFolder = Path.Combine(storageFolder, CarotidAIMeasureImages);
								}

								if (Directory.Exists(storageFolder))
								{
									// Each subfolder of ExamDataFiles is an exam data id. Each
									// file inside it becomes one entry whose Id is the file name
									// without extension.
									if (type == typeof(DownloadedExamDataInfo))
									{
										string[] examdataFilesFolders = Directory.GetDirectories(storageFolder);
										foreach (var folder in examdataFilesFolders)
										{
											string examdataId = Path.GetFileName(folder);
											var files = Directory.GetFiles(folder);
											foreach (var examFilePath in files)
											{
												rsult.Add(new DownloadedExamDataInfo
												{
													Id = Path.GetFileNameWithoutExtension(examFilePath),
													ExamDataId = examdataId,
													ExamRecordId = keyDatas,
													FilePath = examFilePath,
												} as T);
											}
										}

										return rsult;
									}

									foreach (var jsonFileString in Directory.GetFiles(storageFolder))
									{
										T model = default;
										if (type == typeof(ExamData))
										{
											try
											{
												using (StreamReader sr = new StreamReader(jsonFileString))
												{
													//convert ExamData
													var modelExamData = NewtonJsonHelper.DeserializerJsonResult<ExamData>(sr.ReadToEnd(), TypeNameHandling.Auto);
													model = modelExamData as T;
												}
											}
											catch (Exception e)
											{
												// On the first file that fails to deserialize, every
												// file in ExamDataInfoes is moved to
												// ExamDataInfoes_BackUp and an empty list is
												// returned. No exam data of this record comes back
												// from this call, and the folder is empty for later
												// reads.
												Logger.WriteLineError($"Get ExamData error, File {jsonFileString} convert to ExamData failed：{e}");

												BackupFolder(storageFolder);
												return new List<T>(0);
											}
										}
										else

										{
											//读取Image file
											string key = Path.GetFileName(jsonFileString);
											// The image Id is the full file name, including any
											// extension, and keyDatas is its record id.
											byte[] datas = File.ReadAllBytes(jsonFileString);

											if (type == typeof(AIDiagnosisImage))
											{
												// AI diagnosis files end with a double after the
												// image bytes. For a 100-byte file, bytes 0 to 91
												// are the image and bytes 92 to 99 are read as the
												// size. Files of 8 bytes or fewer produce no model
												// and are skipped.
												if (datas.Length > 8)
												{
													using (MemoryStream ms = new MemoryStream(datas))
													{
														byte[] sizes = datas
															.Skip(datas.Length - sizeof(double))
															.ToArray();
														double size = BitConverter.ToDouble(sizes, 0);

														byte[] realDatas = datas
															.Take(datas.Length - sizeof(double))
															.ToArray();
														model = new AIDiagnosisImage(key, realDatas, keyDatas, size) as T;
													}
												}
											}
											else if (type == typeof(ObGraphImage))
											{
												model = new ObGraphImage(key, datas, keyDatas) as T;
											}
											else if (type == typeof(WorkSheetImage))
											{
												model = new WorkSheetImage(key,datas,keyDatas) as T;
											}
											else if (type == typeof(LocalExamImage))
											{
												model = new LocalExamImage(key, datas, keyDatas) as T;
											}
											else if (type == typeof(CarotidAIMeasureImage))
											{
												model = new CarotidAIMeasureImage(key, datas, keyDatas) as T;
											}
										}

										// For a reference type, default is null, so files that
										// produced no model are left out.
										if (model != default)
										{
											rsult.Add(model);
										}
									}
								}
							}

							return rsult;
						}
					}
				}
			}

			return base.GetMany(func);
		}

		/// <summary>
		/// Moves, rather than copies, every file from folder into a sibling folder named with
		/// _BackUp appended, replacing any file of the same name already there. Subfolders are not
		/// moved.
		/// </summary>
		private  void BackupFolder(string folder)
		{


			string newFolder = folder + "_BackUp";

			if (!Directory.Exists(newFolder))
			{
				Directory.CreateDirectory(newFolder);
			}

			var allFiles = new List<string>( Directory.GetFiles(folder));

			allFiles.ForEach(file =>
					{
						string newFile = Path.Combine(new string[] { newFolder, Path.GetFileName(file) });
						if (File.Exists(newFile))
						{
							File.Delete(newFile);
						}
						File.Move(file, newFile);
					});
			Logger.WriteLineInfo("Move file from foler " + folder + " to " + newFolder);
		}

		/// <summary>
		/// Removes the whole record folder, including its exam data, images and downloaded files.
		/// </summary>
		public void DeleteExamDatas(string recordId)
		{
			var examRecordFolder = Path.Combine(_storageFolder, recordId);
			if (Directory.Exists(examRecordFolder))
			{
				DirectoryInfo directoryInfo = new DirectoryInfo(examRecordFolder);
				directoryInfo.Delete(true);
			}
		}

		/// <summary>
		/// Only ExamData is handled; for other types this does nothing and does not call the base.
		/// </summary>
		internal override void DeleteAll<T>()
		{
			if (typeof(T) == typeof(ExamData))
			{
				DeleteAllLocalExamData();
			}
		}

		/// <summary>
		/// Deletes only the JSON files in each record's ExamDataInfoes folder, leaving the folders,
		/// images and downloads in place.
		/// </summary>
		private void DeleteAllLocalExamData()
		{
			if (Directory.Exists(_storageFolder))
			{
				var directories = Directory.GetDirectories(_storageFolder);
				foreach (var directory in directories)
				{
					DeleteFolder(directory, "ExamDataInfoes");
				}
			}

		}

		public override void Delete<T>(T model)
		{
			// For this type only, the scan image file at {recordId}/ScanImage/{Id} is removed
			// before the base delete runs.
			if (model is LocalExamImage examImage)
			{
				DelteLocalImage(examImage, ScanImage);
			}
			base.Delete(model);
		}

		private void DelteLocalImage(LocalExamImage examImage, string scanImage)
		{
			FileHelper.DeleteFile(Path.Combine(_storageFolder, examImage.ExamRecordId, scanImage, examImage.Id));
		}

		private void DeleteFolder(string folder, string subFolder)
		{
			var subFolderPath = Path.Combine(folder, subFolder);
			if (Directory.Exists(subFolderPath))
			{
				var files = Directory.GetFiles(subFolderPath);
				foreach (var file in files)
				{
					FileHelper.DeleteFile(file);
				}
			}
		}
	}
}
