/*
 * Keeps the exam items (images and videos) of the selected exam record on the client. It merges
 * items from the local store with the server's list, writes changes back to the store, and
 * publishes the result through a notification list that raises ExamDataCollectionChanged. Once a
 * list is built, thumbnails are fetched in batches of up to four by a nested loader, and AI
 * diagnosis results are queued in groups of up to ten. Downloads of chosen items go onto a
 * separate executor: a concurrent dictionary tracks the ids in flight, and ExamDataDownLoaded
 * reports the outcome together with the export folders. Other members mask patient names by
 * permission, clear cached record folders while keeping local reports, copy downloaded files into
 * a cache folder, forward comments and report packing to the server, and compute an average QC
 * score.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Alsaren.IUS.Common;
using Alsaren.IUS.Common.Args;
using Alsaren.IUS.Common.Client;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Network.Leaf;
using Alsaren.IUS.Common.Setting.ConfigModel.Parameters;
using Alsaren.IUS.Common.Utilities;
using Alsaren.IUS.Common.Utilities.Executors;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Carotid;
using Alsaren.vCloud.Common.Client.Managers.Local;
using Alsaren.vCloud.Common.Client.Managers.vCloudClient;
using Alsaren.vCloud.Common.Client.Plugins.Remedical.Interfaces;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Infrastructures.AIDiagnosis;
using Alsaren.vCloud.Protocol.Messages.Client.Remedical.TerminalDatas;
using Alsaren.vCloud.Protocol.Infrastructures.CommonClass;
namespace Alsaren.vCloud.Common.Client.Managers.Remedical
{
	/// <summary>
	/// The constructor takes every collaborator from AppManager, so those managers must be
	/// registered before an instance is created.
	/// </summary>
	internal class ExamDataManager : ClientManager, IExamDataManager, ICacheManager
	{
		/// <summary>
		/// Fed by CollectionChangedCallback, which the constructor passes to the _examDatas
		/// notification list, so every change that list reports reaches subscribers through
		/// OnExamDataCollectionChanged.
		/// </summary>
		public event EventHandler<CollectionChangedArgs<ExamData>> ExamDataCollectionChanged;

		/// <summary>
		/// Returns the live _examDatas list rather than a copy, so later Clear or AddRange calls
		/// are visible to anyone holding the reference.
		/// </summary>
		public IEnumerable<ExamData> ExamDatas
		{
			get
			{
				return this._examDatas;
			}
		}

		public event EventHandler<ExamDataDownloadArgs> ExamDataDownloadInfoChanged;

		/// <summary>
		/// The constructor sets this to an empty list, so it is non-null unless a caller assigns
		/// null.
		/// </summary>
		public List<string> SelectedIds
		{
			get;
			set;
		}

		public bool IfCheckedAll
		{
			get;
			set;
		}

		public event EventHandler<IEnumerable<ExamData>> ExamDataCarotidInfoChanged;

		public event EventHandler<IEnumerable<string>> ExamDataDownLoaded;

		public event EventHandler<string> ExamDataDownLoading;

		/// <summary>
		/// DownLoad sets this to true. Every place that ends an export tests it before raising
		/// ExamDataDownLoaded and then resets it, so a check made after an export has finished does
		/// not report it again.
		/// </summary>
		public bool IsExporting
		{
			get;
			set;
		}

		public event EventHandler<IList<ExamData>> ExamDataPreviewImageLoaded;

		/// <summary>
		/// Every assignment raises OnSubmitQCHandler with null args, even when the value does not
		/// change. ExamDataManager_OnSubmitQCHandler assigns twice (the raw value, then the rounded
		/// one), so subscribers hear about each computation twice.
		/// </summary>
		public double averageScore
		{
			get
			{
				return this._averageScore;
			}
			set
			{
				this._averageScore = value;
				EventHandler eventHandler = this.OnSubmitQCHandler;
				if (eventHandler != null)
				{
					eventHandler(this, null);
				}
			}
		}

		public event EventHandler OnSubmitQCHandler;

		public bool IfShowAverageScore
		{
			get;
			set;
		}

		public event Action IsCheckedChanged;

		/// <summary>
		/// The order matters here. _systemManager must be fetched before the AIDiagnosis parameter
		/// is read, and the thumbnail loader already exists from its field initializer, so its
		/// preview event can be hooked here.
		/// </summary>
		public ExamDataManager()
		{
			this.SelectedIds = new List<string>();
			this._examDatas = new NotificationList<ExamData>(new CollectionChangedEventHandler<ExamData>(this.CollectionChangedCallback), 4);
			this._localDataManager = AppManager.Instance.GetManager<ILocalDataManager>();
			this._uiManager = AppManager.Instance.GetManager<IUIManager>();
			this._vCloudClientManager = AppManager.Instance.GetManager<IvCloudClientManager>();
			this._examRecordManager = AppManager.Instance.GetManager<IExamRecordManager>();
			this._carotidManager = AppManager.Instance.GetManager<ICarotidManager>();
			this._aiDiagnosisManager = AppManager.Instance.GetManager<IAIDiagnosisManager>();
			this._accountManager = AppManager.Instance.GetManager<IAccountManager>();
			this._platformManager = AppManager.Instance.GetManager<IPlatformManager>();
			this._systemManager = AppManager.Instance.GetManager<ISystemManager>();
			this._aiDiagnosis = this._systemManager.GetParameter<BoolParameter>("AIDiagnosis");
			this._examThumbnailImageLoader.ExamDataPreviewImageLoaded += this.OnExamDataPreviewImagedLoaded;
			this._downloadingExamData = new NotificationList<ExamData>(new CollectionChangedEventHandler<ExamData>(this.OnDownloadingExamData), 4);
		}

		/// <summary>
		/// Runs on each change to _downloadingExamData. When the list empties while an export is
		/// still running, the export is reported as successful. DownLoad clears the list before
		/// setting IsExporting, so any change raised by that clear finds IsExporting false and
		/// cannot end the new export early.
		/// </summary>
		private void OnDownloadingExamData(object sender, CollectionChangedArgs<ExamData> e)
		{
			if (this._downloadingExamData.Count == 0 && this.IsExporting)
			{
				this.IsExporting = false;
				this.RenderExamDataDowloadAction("DownLoadSuccess");
			}
		}

		/// <summary>
		/// Re-raises the loader's event and keeps the loader as the sender.
		/// </summary>
		private void OnExamDataPreviewImagedLoaded(object sender, IList<ExamData> e)
		{
			EventHandler<IList<ExamData>> examDataPreviewImageLoaded = this.ExamDataPreviewImageLoaded;
			if (examDataPreviewImageLoaded != null)
			{
				examDataPreviewImageLoaded(sender, e);
			}
		}

		public void OnIsCheckedChanged()
		{
			Action action = this.IsCheckedChanged;
			if (action == null)
			{
				return;
			}
			action();
		}

		/// <summary>
		/// Matches server items to localist by Id. Unmatched items are stored and returned but not
		/// added to localist, so the caller must add them. Matched items take the server's carotid
		/// and AI fields in memory. They are written only when the QC logo, QC count or current
		/// score differ, and then the server's object is stored, not the local one. Example: local
		/// QualityControlCount 2 and server 3 means the server copy is stored and the local
		/// IfShowQCLogo is updated, while the local count stays 2 in memory.
		/// </summary>
		private IList<ExamData> GetNewExamDatas(IList<ExamData> localist, IEnumerable<ExamData> serverExamDatas)
		{
			List<ExamData> newExamDatas = new List<ExamData>();
			foreach (ExamData examData in serverExamDatas)
			{
				ExamData localExamData = localist.FirstOrDefault((ExamData x) => x.Id == examData.Id);
				if (localExamData == null)
				{
					this._localDataManager.Store<ExamData>(examData);
					newExamDatas.Add(examData);
				}
				else
				{
					localExamData.CarotidInfo = examData.CarotidInfo;
					localExamData.AIDiagResults = examData.AIDiagResults;
					localExamData.AIDiagnosisStatus = examData.AIDiagnosisStatus;
					if (localExamData.IfShowQCLogo != examData.IfShowQCLogo || localExamData.QualityControlCount != examData.QualityControlCount)
					{
						this._localDataManager.Store<ExamData>(examData);
						localExamData.IfShowQCLogo = examData.IfShowQCLogo;
					}
					if (localExamData.CurrentQCScore != examData.CurrentQCScore)
					{
						localExamData.CurrentQCScore = examData.CurrentQCScore;
						this._localDataManager.Store<ExamData>(examData);
					}
				}
			}
			// Tokens are collected from every server item that has carotid info, not only the new
			// ones, and handed to the carotid manager in a single call.
			if (serverExamDatas.Any<ExamData>())
			{
				List<Carotid3DTokensInfo> carotidTokens = (from m in serverExamDatas
				where m.CarotidInfo != null
				select m.CarotidInfo.Carotid3DTokens).ToList<Carotid3DTokensInfo>();
				if (carotidTokens.Any<Carotid3DTokensInfo>())
				{
					this._carotidManager.StoreCarotidTokens(carotidTokens);
				}
			}
			return newExamDatas;
		}

		/// <summary>
		/// Returns false as soon as an id has no item in the current list with AI results,
		/// including ids that are not in the list at all. An empty id list returns true.
		/// </summary>
		public bool CheckExamDataAIFinished(List<string> examdataIds)
		{
			foreach (string id in examdataIds)
			{
				if (!this._examDatas.Any((ExamData a) => a.AIDiagResults != null && a.Id == id))
				{
					return false;
				}
			}
			return true;
		}

		private void CollectionChangedCallback(object sender, CollectionChangedArgs<ExamData> collectionChangedArgs)
		{
			this.OnExamDataCollectionChanged(collectionChangedArgs);
		}

		/// <summary>
		/// Logs the ids and then queues thumbnail loading in batches of at most four. Example: 10
		/// items become batches of 4, 4 and 2, while an empty input queues nothing.
		/// </summary>
		private void SetLoadPreviewImagesSequenceExecutor(IEnumerable<ExamData> examDatas)
		{
			List<ExamData> examDataList = examDatas.ToList<ExamData>();
			int examDataCount = examDataList.Count;
			string examDataIds = "";
			foreach (ExamData examData in examDatas)
			{
				examDataIds = examDataIds + examData.Id + ",";
			}
			Logger.WriteLineInfo(examDataIds + " is begin download the exam data");
			// One to four items go out as a single batch directly. The loop below would give the
			// same batches for these sizes.
			if (examDataCount > 0 && examDataCount <= 4)
			{
				this._examThumbnailImageLoader.Add(examDataList);
				return;
			}
			List<ExamData> thumbnailBatch = new List<ExamData>();
			foreach (ExamData item in examDataList)
			{
				// The batch is flushed before a fifth item is added, which caps each batch at
				// four. ToList hands the loader a copy because thumbnailBatch is cleared and
				// reused.
				if (thumbnailBatch.Count >= 4)
				{
					this._examThumbnailImageLoader.Add(thumbnailBatch.ToList<ExamData>());
					thumbnailBatch.Clear();
				}
				thumbnailBatch.Add(item);
			}
			if (thumbnailBatch.Any<ExamData>())
			{
				this._examThumbnailImageLoader.Add(thumbnailBatch.ToList<ExamData>());
			}
		}

		/// <summary>
		/// Matches each carotid info to an item through Carotid3DTokens.Id, so Carotid3DTokens must
		/// be non-null. An item's info is replaced and stored when it had none or its AI image
		/// count differs. Only items that had none are reported and have their tokens stored.
		/// Example: an item holding 3 AI images that receives info with 5 is replaced and stored,
		/// but it is not added to newlyAttached.
		/// </summary>
		private void UpdateCarotidInfo(IList<ExamData> localist, IEnumerable<CarotidInfo> carotidInfos)
		{
			List<ExamData> newlyAttached = new List<ExamData>();
			foreach (CarotidInfo carotidInfo in carotidInfos)
			{
				ExamData examData = localist.FirstOrDefault((ExamData x) => x.Id == carotidInfo.Carotid3DTokens.Id);
				// Also true when no item matched, but the next condition requires a matching item.
				bool hadNoCarotidInfo = ((examData != null) ? examData.CarotidInfo : null) == null;
				if (examData != null && (hadNoCarotidInfo || carotidInfo.CarotidAIImages?.Count != examData.CarotidInfo?.CarotidAIImages?.Count))
				{
					examData.CarotidInfo = carotidInfo;
					this._localDataManager.Store<ExamData>(examData);
					if (hadNoCarotidInfo)
					{
						newlyAttached.Add(examData);
					}
				}
			}
			if (newlyAttached.Any<ExamData>())
			{
				// Invoked only when a handler has subscribed.
				this.ExamDataCarotidInfoChanged?.Invoke(this, newlyAttached);
				List<Carotid3DTokensInfo> carotidTokens = (from m in newlyAttached
				where m.CarotidInfo != null
				select m.CarotidInfo.Carotid3DTokens).ToList<Carotid3DTokensInfo>();
				if (carotidTokens.Any<Carotid3DTokensInfo>())
				{
					this._carotidManager.StoreCarotidTokens(carotidTokens);
				}
			}
		}

		/// <summary>
		/// If the current list already holds any item of this record, the live list is returned and
		/// nothing is loaded. Otherwise the method builds a new list from the local store ordered
		/// by Index, appends the server items that were not stored yet, and queues thumbnails for
		/// all of them. When the selected record has an AI status, AI loading is queued for the
		/// manager's current list.
		/// </summary>
		public IEnumerable<ExamData> GetExamDatasByExamRecordId(string examRecordId)
		{
			if (this.ExamDatas.Any((ExamData e) => e.ExamRecordId == examRecordId))
			{
				return this.ExamDatas;
			}
			List<ExamData> examDatas = new List<ExamData>();
			List<ExamData> localExamDatas = this._localDataManager.GetMany<ExamData>((ExamData x) => x.ExamRecordId == examRecordId).OrderBy((ExamData x) => x.Index).ToList<ExamData>();
			if (localExamDatas.Any<ExamData>())
			{
				examDatas.AddRange(localExamDatas);
			}
			IEnumerable<ExamData> serverExamDatas = this._vCloudClientManager.Remedical.GetExamDatas(examRecordId);
			IList<ExamData> newExamDatas = this.GetNewExamDatas(examDatas, serverExamDatas);
			if (newExamDatas.Any<ExamData>())
			{
				examDatas.AddRange(newExamDatas);
			}
			this.SetLoadPreviewImagesSequenceExecutor(examDatas);
			ExamRecord selectedExamRecord = this._examRecordManager.SelectedExamRecord;
			if (selectedExamRecord != null && selectedExamRecord.GetExistAIDiagnosisStatus() > EnumAiDiagnosisStatus.Null)
			{
				this.UpdateAIDiagResults(this._examDatas);
			}
			return examDatas;
		}

		/// <summary>
		/// Rebuilds the list from the local store only, on a worker thread, after cancelling
		/// pending AI and thumbnail work. "breast" keeps items whose AI results include the breast.
		/// "abdomen" keeps items with thyroid or liver. Any other type keeps every item. Survivors
		/// are renumbered from 1 in memory. Errors are logged and not rethrown.
		/// </summary>
		public async Task FilterExamDatasAsync(string type)
		{
			try
			{
				ExamRecord examRecord = this._examRecordManager.SelectedExamRecord;
				if (examRecord == null)
				{
					this._examDatas.Clear();
				}
				else
				{
					await Task.Run(delegate()
					{
						this._downloadAIDiagnosisSequenceExecutor.Cancel();
						this._examThumbnailImageLoader.Cancel();
						this._examDatas.Clear();
						using (this._examDatas.LockOnCollectionChanged())
						{
							List<ExamData> cachedExamDatas = (from x in this._localDataManager.GetMany<ExamData>((ExamData x) => x.ExamRecordId == examRecord.Id)
							orderby x.Index
							select x).ToList<ExamData>();
							if (cachedExamDatas.Any<ExamData>())
							{
								// ToLower makes the type match case-insensitive. Only items with
								// AI results and a status above Null can pass either organ filter.
								if (type.ToLower() == "breast")
								{
									cachedExamDatas = (from a in from a in cachedExamDatas
									where a.AIDiagResults != null && a.AIDiagnosisStatus > EnumAiDiagnosisStatus.Null && this.IsSpecificOrgan(a.AIDiagResults, EnumOrgans.Breast)
									select a
									orderby a.Index
									select a).ToList<ExamData>();
								}
								if (type.ToLower() == "abdomen")
								{
									cachedExamDatas = (from a in from a in cachedExamDatas
									where a.AIDiagResults != null && a.AIDiagnosisStatus > EnumAiDiagnosisStatus.Null && (this.IsSpecificOrgan(a.AIDiagResults, EnumOrgans.Thyroid) || this.IsSpecificOrgan(a.AIDiagResults, EnumOrgans.Liver))
									select a
									orderby a.Index
									select a).ToList<ExamData>();
								}
								// Example: surviving items with Index 2, 5 and 9 become 1, 2 and
								// 3. The new numbers are not written back to the store.
								int index = 1;
								foreach (ExamData examData in cachedExamDatas)
								{
									examData.Index = index;
									index++;
								}
								this._examDatas.AddRange(cachedExamDatas);
							}
						}
					});
				}
			}
			catch (Exception ex)
			{
				Logger.WriteLineError(string.Format("Filter exam datas ex: {0}", ex));
			}
		}

		/// <summary>
		/// The answer comes from the first entry whose AIDiagResult is non-null: true if any organ
		/// result of that entry matches. If no entry has a result, the method returns true.
		/// Example: entries [no result, Liver], asked for Breast, give false without looking at
		/// later entries.
		/// </summary>
		private bool IsSpecificOrgan(IEnumerable<AIDiagResultInfo> aIDiagResultInfos, EnumOrgans organ)
		{
			foreach (AIDiagResultInfo aidiagResultInfo in aIDiagResultInfos)
			{
				if (aidiagResultInfo.AIDiagResult != null)
				{
					return aidiagResultInfo.AIDiagResult.OrganDiagResults.Any((AIDiagResultPerOrganInfo d) => d.Organ == organ);
				}
			}
			return true;
		}

		/// <summary>
		/// Loads the items of the selected record. When isRefresh is false, the list is cleared and
		/// refilled from the cache first, unless the description-change flag is set. The newest
		/// CreateTime is then sent with the server request. After the merge the method updates the
		/// image count, carotid info, 3D tokens, thumbnails for items lacking a preview, and AI
		/// results when the record has a non-Null AI record, and finally renumbers Index from 1.
		/// </summary>
		public async Task GetSelectedExamDatasAsync(bool isRefresh = false)
		{
			try
			{
				ExamRecord examRecord = this._examRecordManager.SelectedExamRecord;
				if (examRecord == null)
				{
					this._examDatas.Clear();
				}
				else
				{
					// Read before Task.Run so the worker uses the record that was selected when
					// the call started.
					string examRecordId = examRecord.Id;
					await Task.Run(delegate()
					{
						this._downloadAIDiagnosisSequenceExecutor.Cancel();
						this._examThumbnailImageLoader.Cancel();
						if (!isRefresh)
						{
							this._examDatas.Clear();
							if (!this._vCloudClientManager.Remedical.IfChangeDescriptionOfTabItem)
							{
								using (this._examDatas.LockOnCollectionChanged())
								{
									List<ExamData> cachedExamDatas = (from x in this._localDataManager.GetMany<ExamData>((ExamData x) => x.ExamRecordId == examRecordId)
									orderby x.Index
									select x).ToList<ExamData>();
									if (cachedExamDatas.Any<ExamData>())
									{
										this._examDatas.AddRange(cachedExamDatas);
									}
								}
								Logger.WriteLineInfo(string.Format("GetSelectedExamDatasAsync isRefresh:{0},_examDatas.count:{1}", isRefresh, this._examDatas.Count));
							}
						}
					});
					// Reduces to the newest CreateTime in the list. For an empty list
					// FirstOrDefault gives DateTime's default, which is still sent as a value
					// rather than null.
					DateTime dateTime = (from t in (from t in this._examDatas
					orderby t.CreateTime descending
					select t.CreateTime).Select(delegate(DateTime t)
					{
						return t;
					})
					select t).FirstOrDefault<DateTime>();
					// This path always sends series number 1, while the synchronous method passes
					// the list count plus one.
					int currentSeriesNum = 1;
					bool ifChangeDescription = false;
					ExamDataIncludeCarotidInfos examDataIncludeCarotidInfos;
					// With the description-change flag set, the server list replaces the current
					// list outright. GetNewExamDatas runs only for its store updates, and its
					// return value is discarded.
					if (this._vCloudClientManager.Remedical.IfChangeDescriptionOfTabItem)
					{
						ifChangeDescription = true;
						examDataIncludeCarotidInfos = await this._vCloudClientManager.Remedical.GetExamDataIncludeCarotidInfosAsync(examRecordId, ifChangeDescription, new DateTime?(dateTime), currentSeriesNum);
						this.GetNewExamDatas(this._examDatas, examDataIncludeCarotidInfos.ExamDatas);
						this._examDatas.Clear();
						this._examDatas.AddRange(examDataIncludeCarotidInfos.ExamDatas);
					}
					else
					{
						examDataIncludeCarotidInfos = await this._vCloudClientManager.Remedical.GetExamDataIncludeCarotidInfosAsync(examRecordId, ifChangeDescription, new DateTime?(dateTime), currentSeriesNum);
						// Must run before the rebuild below, because the cache query only finds
						// new items once GetNewExamDatas has stored them.
						IList<ExamData> newExamDatas = this.GetNewExamDatas(this._examDatas, examDataIncludeCarotidInfos.ExamDatas);
						// The list is rebuilt from the cache after the merge, so items
						// GetNewExamDatas just stored are already included. Only items of newExamDatas
						// still missing are added below.
						using (this._examDatas.LockOnCollectionChanged())
						{
							this._examDatas.Clear();
							List<ExamData> cachedExamDatas = (from x in this._localDataManager.GetMany<ExamData>((ExamData x) => x.ExamRecordId == examRecordId)
							orderby x.Index
							select x).ToList<ExamData>();
							if (cachedExamDatas.Any<ExamData>())
							{
								this._examDatas.AddRange(cachedExamDatas);
							}
						}
						if (newExamDatas.Any<ExamData>())
						{
							this._examDatas.AddRange(newExamDatas.Where((ExamData n) => !this._examDatas.Any((ExamData x) => x.Id == n.Id)).ToList<ExamData>());
						}
						Logger.WriteLineInfo(string.Format("GetSelectedExamDatasAsync newExamDatas.count:{0},serviceDatas.ExamDatas.count:{1}", newExamDatas.Count, examDataIncludeCarotidInfos.ExamDatas.Count<ExamData>()));
					}
					// Counts the items in the latest server reply, not in the merged list.
					// ExamDataManager_OnSubmitQCHandler divides by this value.
					this._imageNumber = examDataIncludeCarotidInfos.ExamDatas.Count<ExamData>();
					this.UpdateCarotidInfo(this._examDatas, examDataIncludeCarotidInfos.CarotidInfos);
					this._carotidManager.StartGet3DTokensInfo();
					List<ExamData> examDatasWithoutPreview = (from x in this._examDatas
					where x.PreviewImageBytes == null
					select x).ToList<ExamData>();
					this.SetLoadPreviewImagesSequenceExecutor(examDatasWithoutPreview);
					IList<AIDiagnosisRecordInfo> aidiagnosisRecordInfos = examRecord.AIDiagnosisRecordInfos;
					if (aidiagnosisRecordInfos != null && aidiagnosisRecordInfos.Any((AIDiagnosisRecordInfo c) => c.Status > EnumAiDiagnosisStatus.Null))
					{
						this.UpdateAIDiagResults(this._examDatas);
					}
					// Index is renumbered in memory only. Stored copies keep whatever Index they
					// were saved with.
					int index = 1;
					foreach (ExamData examData in this._examDatas)
					{
						examData.Index = index;
						index++;
					}
				}
			}
			catch (Exception ex)
			{
				Logger.WriteLineError(string.Format("Get exam datas async ex: {0}", ex));
			}
		}

		/// <summary>
		/// The blocking counterpart of GetSelectedExamDatasAsync, run on the caller's thread. It
		/// passes the current count plus one to the server, rebuilds nothing after the merge,
		/// appends new items at the end, does not renumber Index, and gates AI loading on
		/// GetExistAIDiagnosisStatus.
		/// </summary>
		public void GetSelectedExamDatas(bool isRefresh = false)
		{
			try
			{
				ExamRecord examRecord = this._examRecordManager.SelectedExamRecord;
				if (examRecord == null)
				{
					this._examDatas.Clear();
				}
				else
				{
					string examRecordId = examRecord.Id;
					this._downloadAIDiagnosisSequenceExecutor.Cancel();
					this._examThumbnailImageLoader.Cancel();
					if (!isRefresh)
					{
						this._examDatas.Clear();
					}
					if (!isRefresh)
					{
						using (this._examDatas.LockOnCollectionChanged())
						{
							List<ExamData> cachedExamDatas = (from x in this._localDataManager.GetMany<ExamData>((ExamData x) => x.ExamRecordId == examRecordId)
							orderby x.Index
							select x).ToList<ExamData>();
							if (cachedExamDatas.Any<ExamData>())
							{
								this._examDatas.AddRange(cachedExamDatas);
							}
						}
					}
					DateTime dateTime = (from t in (from t in this._examDatas
					orderby t.CreateTime descending
					select t.CreateTime).Select(delegate(DateTime t)
					{
						return t;
					})
					select t).FirstOrDefault<DateTime>();
					// Example: with 12 items already listed, 13 is sent.
					int currentIndex = this._examDatas.Count + 1;
					ExamDataIncludeCarotidInfos examDataIncludeCarotidInfos = this._vCloudClientManager.Remedical.GetExamDataIncludeCarotidInfos(examRecordId, new DateTime?(dateTime), currentIndex);
					IList<ExamData> newExamDatas = this.GetNewExamDatas(this._examDatas, examDataIncludeCarotidInfos.ExamDatas);
					if (newExamDatas.Any<ExamData>())
					{
						this._examDatas.AddRange(newExamDatas);
					}
					this._imageNumber = examDataIncludeCarotidInfos.ExamDatas.Count<ExamData>();
					this.UpdateCarotidInfo(this._examDatas, examDataIncludeCarotidInfos.CarotidInfos);
					this._carotidManager.StartGet3DTokensInfo();
					List<ExamData> examDatasWithoutPreview = (from x in this._examDatas
					where x.PreviewImageBytes == null
					select x).ToList<ExamData>();
					this.SetLoadPreviewImagesSequenceExecutor(examDatasWithoutPreview);
					if (examRecord.GetExistAIDiagnosisStatus() > EnumAiDiagnosisStatus.Null)
					{
						this.UpdateAIDiagResults(this._examDatas);
					}
				}
			}
			catch (Exception ex)
			{
				Logger.WriteLineError(string.Format("Get exam datas ex: {0}", ex));
			}
		}

		/// <summary>
		/// Runs on the AI executor once per queued group. It fetches results for the group's ids,
		/// copies results, status and the current local time string onto the matching items, and
		/// stores each one. Results for ids outside the group are ignored. Errors are logged, and
		/// the method returns true in every case.
		/// </summary>
		private bool LoadAIDiagnosis(List<ExamData> examDatas)
		{
			try
			{
				List<string> datasIds = examDatas.Select((ExamData d) => d.Id).ToList<string>();
				using (IEnumerator<ExamDataAIDiagResultInfo> enumerator = this._aiDiagnosisManager.GetAIDiagResults(datasIds).GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						ExamDataAIDiagResultInfo examDataAIDiagnosisResult = enumerator.Current;
						ExamData examData = examDatas.FirstOrDefault((ExamData d) => d.Id == examDataAIDiagnosisResult.ExamDataId);
						if (examData != null)
						{
							examData.AIDiagResults = examDataAIDiagnosisResult.AIDiagResults;
							examData.AIDiagnosisStatus = examDataAIDiagnosisResult.AIDiagnosisStatus;
							examData.AIDiagnosisTime = DateTime.Now.ToString();
							this._localDataManager.Store<ExamData>(examData);
						}
					}
				}
			}
			catch (Exception ex)
			{
				Logger.WriteLineError(string.Format("LoadAIDiagnosis error: {0}", ex));
			}
			return true;
		}

		/// <summary>
		/// Does nothing unless the client is a PC, the account has AI diagnosis and the AIDiagnosis
		/// parameter is on. Loading resumes after the last item, by Index, that already has
		/// results. Still images are grouped up to ten. Each movie goes alone and first flushes the
		/// pending group, so queue order follows list order. Example: images 1–3, movie 4 and
		/// images 5–16 give [1–3], [4], [5–14], [15–16].
		/// </summary>
		private void UpdateAIDiagResults(IEnumerable<ExamData> examDatas)
		{
			if (this._accountManager.HasAIDiagnosis && this._aiDiagnosis != null && this._aiDiagnosis.Value && this._platformManager.OSType == OSType.PC)
			{
				List<ExamData> examDatasToLoad = examDatas.ToList<ExamData>();
				ExamData examData = examDatas.LastOrDefault((ExamData d) => d.AIDiagResults != null);
				if (examData != null)
				{
					// Items before the last resulted item that still lack results are not queued
					// by this call.
					examDatasToLoad = examDatas.Where((ExamData d) => d.Index > examData.Index).ToList<ExamData>();
				}
				List<ExamData> imageGroup = new List<ExamData>();
				foreach (ExamData item in examDatasToLoad)
				{
					if (!item.IsMovie)
					{
						imageGroup.Add(item);
						if (imageGroup.Count == 10)
						{
							this._downloadAIDiagnosisSequenceExecutor.Add(new Func<List<ExamData>, bool>(this.LoadAIDiagnosis), imageGroup.ToList<ExamData>());
							imageGroup.Clear();
						}
					}
					else
					{
						if (imageGroup.Any<ExamData>())
						{
							this._downloadAIDiagnosisSequenceExecutor.Add(new Func<List<ExamData>, bool>(this.LoadAIDiagnosis), imageGroup.ToList<ExamData>());
							imageGroup.Clear();
						}
						this._downloadAIDiagnosisSequenceExecutor.Add(new Func<List<ExamData>, bool>(this.LoadAIDiagnosis), new List<ExamData>
						{
							item
						});
					}
				}
				if (imageGroup.Any<ExamData>())
				{
					this._downloadAIDiagnosisSequenceExecutor.Add(new Func<List<ExamData>, bool>(this.LoadAIDiagnosis), imageGroup.ToList<ExamData>());
					imageGroup.Clear();
				}
			}
		}

		/// <summary>
		/// Builds a separate list for any record id and leaves _examDatas untouched. It takes local
		/// items by Index, merges server items with no date filter and series 1, then applies
		/// carotid info, thumbnails for every item and AI loading. The AI call still checks the
		/// platform and permission gates but not the record's AI status.
		/// </summary>
		public async Task<IEnumerable<ExamData>> GetExamDatasByExamRecordIdAsync(string examRecordId)
		{
			List<ExamData> examDatas = new List<ExamData>();
			List<ExamData> localExamDatas = (from x in this._localDataManager.GetMany<ExamData>((ExamData x) => x.ExamRecordId == examRecordId)
			orderby x.Index
			select x).ToList<ExamData>();
			if (localExamDatas.Any<ExamData>())
			{
				examDatas.AddRange(localExamDatas);
			}
			ExamDataIncludeCarotidInfos examDataIncludeCarotidInfos = await this._vCloudClientManager.Remedical.GetExamDataIncludeCarotidInfosAsync(examRecordId, false, null, 1);
			IList<ExamData> newExamDatas = this.GetNewExamDatas(examDatas, examDataIncludeCarotidInfos.ExamDatas);
			if (newExamDatas.Any<ExamData>())
			{
				examDatas.AddRange(newExamDatas);
			}
			this.UpdateCarotidInfo(examDatas, examDataIncludeCarotidInfos.CarotidInfos);
			this.SetLoadPreviewImagesSequenceExecutor(examDatas);
			this.UpdateAIDiagResults(examDatas);
			return examDatas;
		}

		/// <summary>
		/// Starts an export of the chosen ids from the current list. Each item's folder joins
		/// _folderToExport. A Downloaded item whose folder holds files counts as cached. An item
		/// listed in the downloaded-items store is marked Downloaded. Any other item not already in
		/// flight is queued. A null list is logged and returns before IsExporting changes. Success
		/// is reported when all folders are cached, either at once or when a queued download
		/// finishes.
		/// </summary>
		public void DownLoad(List<string> selectedExamDatas)
		{
			if (selectedExamDatas == null)
			{
				Logger.WriteLineError("Empty doaload list while download exam datas");
				return;
			}
			this._downloadingExamData.Clear();
			this.IsExporting = true;
			ExamRecord record = this._examRecordManager.SelectedExamRecord;
			if (this._folderToExport == null)
			{
				this._folderToExport = new List<string>();
			}
			else
			{
				this._folderToExport.Clear();
			}
			List<string> cachedExamList = new List<string>();
			// With no selected record or an empty list, nothing is queued. Both counts are then 0,
			// so the check after the loop reports success immediately.
			if (record != null && this._examDatas.Any<ExamData>())
			{
				string patientName = this.GetPatientInfoByUserPermission(record.PatientName, -1);
				string examRecordId = record.Id;
				List<DownloadedExamDataInfo> downLoadedExamdatas = this._localDataManager.GetMany<DownloadedExamDataInfo>((DownloadedExamDataInfo x) => x.ExamRecordId == examRecordId).ToList<DownloadedExamDataInfo>();
				foreach (ExamData examData in (from e in this._examDatas
				where selectedExamDatas.Contains(e.Id)
				select e).ToList<ExamData>())
				{
					string folder = ExamRecordStorage.GetDownloadExamDataFilesStorgeFolder(examRecordId, examData.Id);
					if (!this._folderToExport.Contains(folder))
					{
						this._folderToExport.Add(folder);
					}
					// A Downloaded item counts as cached only when its folder exists and holds
					// files.
					if (examData.DownloadState == DownloadState.Downloaded)
					{
						string[] files = Directory.Exists(folder) ? Directory.GetFiles(folder) : null;
						if (files != null && files.Count<string>() > 0 && !cachedExamList.Contains(folder))
						{
							cachedExamList.Add(folder);
							continue;
						}
					}
					// Items found in the downloaded-items store are marked Downloaded without
					// being queued or added to cachedExamList.
					if (downLoadedExamdatas.Any((DownloadedExamDataInfo x) => x.ExamDataId == examData.Id))
					{
						examData.DownloadState = DownloadState.Downloaded;
					}
					else if (!this._downloadingList.Any((KeyValuePair<string, string> x) => x.Key == examData.Id) && examData.DownloadState != DownloadState.Downloading)
					{
						examData.DownloadState = DownloadState.Downloading;
						this._downloadingExamData.Add(examData);
						// Runs later on the download executor. It registers the id as in flight,
						// then opens a display channel per file entry and forwards its progress
						// while subscribed. The default ExamDatasource downloads into the item's
						// storage folder. Other sources download by the first file's token into
						// ExamRecordDataDownLoad under the account folder and record id.
						this._downloadSequenceExecutor.Add(new Func<ExamData, bool>(delegate(ExamData data)
						{
							this._downloadingList[data.Id] = data.Id;
							try
							{
								Logger.WriteLineInfo(string.Format("{0} - {1}", examData.Id, examData.DownloadState));
								string filesStorgeFolder = ExamRecordStorage.GetDownloadExamDataFilesStorgeFolder(examRecordId, examData.Id);
								foreach (ExamDataFileInfo examDataFileInfo in examData.Files)
								{
									using (IDisplayChannel displayChannel = this._vCloudClientManager.Remedical.CreateDisplayChannel(examData, filesStorgeFolder))
									{
										displayChannel.DownloadProgressChanged += this.OnExamDataDownloadInfoChanged;
										if (record.ExamDatasource == default(ExamDatasource))
										{
											displayChannel.DownloadImageDatas();
										}
										else
										{
											this._folder = Path.Combine(this._platformManager.AccountIdFolder, "ExamRecordDataDownLoad");
											this._folder = Path.Combine(this._folder, record.Id);
											displayChannel.DownloadImagesData(examData.Files.FirstOrDefault<ExamDataFileInfo>().FileTokenString, this._folder);
										}
										displayChannel.DownloadProgressChanged -= this.OnExamDataDownloadInfoChanged;
									}
								}
								examData.DownloadState = DownloadState.Downloaded;
								// cachedExamList is the local list of this DownLoad call and is
								// shared by every delegate it queued. Once its count reaches the
								// folder count, the export ends as a success.
								cachedExamList.Add(folder);
								if (this._folderToExport.Count == cachedExamList.Count && this.IsExporting)
								{
									this.IsExporting = false;
									this.RenderExamDataDowloadAction("DownLoadSuccess");
								}
								else
								{
									Logger.WriteLineError(string.Format("ExamDataManager DownLoad  Downloading exam data with id {0}, _folderToExport.Count:{1}, cachedExamList.Count:{2}.", examData.Id, this._folderToExport.Count, cachedExamList.Count));
								}
								this.OnExamDataDownloadInfoChanged(new ExamDataDownloadArgs(examData, 100.0, patientName));
								return true;
							}
							catch (Exception ex)
							{
								Logger.WriteLineError(string.Format("Downloading exam data with id {0} failed, ex:{1}.", examData.Id, ex));
								examData.DownloadState = DownloadState.DownloadFailed;
								this.OnExamDataDownloadInfoChanged(new ExamDataDownloadArgs(examData, 0.0, patientName));
								this.IsExporting = false;
								this.RenderExamDataDowloadAction("DownLoadFailed");
							}
							finally
							{
								this._downloadingExamData.Remove(data);
								Logger.WriteLineInfo(string.Format("{0} - {1}", examData.Id, examData.DownloadState));
								string removedId;
								this._downloadingList.TryRemove(data.Id, out removedId);
								this._localDataManager.Store<ExamData>(examData);
							}
							return true;
						}), examData);
					}
				}
			}
			if (this._folderToExport.Count == cachedExamList.Count && this.IsExporting)
			{
				this.IsExporting = false;
				this.RenderExamDataDowloadAction("DownLoadSuccess");
				return;
			}
			// If the executor reports zero workers while the export is still marked running, the
			// export is ended here as a success.
			if (this._downloadSequenceExecutor.WorkerCount == 0 && this.IsExporting)
			{
				Logger.WriteLineError("ExamDataManager DownLoad _downloadSequenceExecutor.WorkerCount == 0.");
				this.IsExporting = false;
				this.RenderExamDataDowloadAction("DownLoadSuccess");
			}
			Logger.WriteLineInfo(string.Format("ExamDataManager DownLoad, _folderToExport.Count:{0}, cachedExamList.Count:{1}.", this._folderToExport.Count, cachedExamList.Count));
		}

		/// <summary>
		/// Raises ExamDataDownLoaded with the status string as sender and the export folders as
		/// arguments. The lock keeps raises from the caller's thread and from download workers from
		/// overlapping.
		/// </summary>
		private void RenderExamDataDowloadAction(string status)
		{
			object examDataDownLoadActionLock = this._examDataDownLoadActionLock;
			lock (examDataDownLoadActionLock)
			{
				EventHandler<IEnumerable<string>> examDataDownLoaded = this.ExamDataDownLoaded;
				if (examDataDownLoaded != null)
				{
					examDataDownLoaded(status, this._folderToExport);
				}
			}
		}

		/// <summary>
		/// Queues downloads for every item except the one at currentIndex, with later items first
		/// and then earlier ones. Example: Index 1–6 and currentIndex 3 give the order 4, 5, 6, 1,
		/// 2. This path leaves IsExporting, _folderToExport and _downloadingExamData untouched. The
		/// cancel flag is reset here and checked before each item is queued.
		/// </summary>
		public void DownLoadLeftImages(int currentIndex)
		{
			this._cancelDownloadFlag = false;
			ExamRecord record = this._examRecordManager.SelectedExamRecord;
			List<ExamData> examDataToDownload = this._examDatas.Where((ExamData e) => e.Index > currentIndex).ToList<ExamData>();
			IEnumerable<ExamData> enumerable = from e in this._examDatas
			where e.Index < currentIndex
			select e;
			examDataToDownload.AddRange(enumerable);
			if (record != null && examDataToDownload.Any<ExamData>())
			{
				string patientName = this.GetPatientInfoByUserPermission(record.PatientName, -1);
				string examRecordId = record.Id;
				List<DownloadedExamDataInfo> downLoadedExamdatas = this._localDataManager.GetMany<DownloadedExamDataInfo>((DownloadedExamDataInfo x) => x.ExamRecordId == examRecordId).ToList<DownloadedExamDataInfo>();
				foreach (ExamData examData in examDataToDownload)
				{
					if (this._cancelDownloadFlag)
					{
						// Set by CancelDownloadLeftImages; it stops queueing further items but
						// leaves ones already queued.
						return;
					}
					if (examData.DownloadState != DownloadState.Downloaded)
					{
						if (downLoadedExamdatas.Any((DownloadedExamDataInfo x) => x.ExamDataId == examData.Id))
						{
							examData.DownloadState = DownloadState.Downloaded;
						}
						else if (!this._downloadingList.Any((KeyValuePair<string, string> x) => x.Key == examData.Id) && examData.DownloadState != DownloadState.Downloading)
						{
							examData.DownloadState = DownloadState.Downloading;
							this._downloadSequenceExecutor.Add(new Func<ExamData, bool>(delegate(ExamData data)
							{
								this._downloadingList[data.Id] = data.Id;
								try
								{
									string filesStorgeFolder = ExamRecordStorage.GetDownloadExamDataFilesStorgeFolder(examRecordId, examData.Id);
									foreach (ExamDataFileInfo examDataFileInfo in examData.Files)
									{
										using (IDisplayChannel displayChannel = this._vCloudClientManager.Remedical.CreateDisplayChannel(examData, filesStorgeFolder))
										{
											displayChannel.DownloadProgressChanged += this.OnExamDataDownloadInfoChanged;
											if (record.ExamDatasource == default(ExamDatasource))
											{
												displayChannel.DownloadImageDatas();
											}
											displayChannel.DownloadProgressChanged -= this.OnExamDataDownloadInfoChanged;
										}
									}
									examData.DownloadState = DownloadState.Downloaded;
									this.OnExamDataDownloadInfoChanged(new ExamDataDownloadArgs(examData, 100.0, patientName));
									return true;
								}
								catch (Exception ex)
								{
									Logger.WriteLineError(string.Format("Downloading exam data with id {0} failed, ex:{1}.", examData.Id, ex));
									examData.DownloadState = DownloadState.DownloadFailed;
									this.OnExamDataDownloadInfoChanged(new ExamDataDownloadArgs(examData, 0.0, patientName));
								}
								finally
								{
									string removedId;
									this._downloadingList.TryRemove(data.Id, out removedId);
									this._localDataManager.Store<ExamData>(examData);
								}
								return true;
							}), examData);
						}
					}
				}
			}
		}

		/// <summary>
		/// Sets the flag that stops an ongoing queueing loop. The executor is cancelled, and
		/// Downloading items are reset to Idle, only when the executor reports workers.
		/// </summary>
		public void CancelDownloadLeftImages()
		{
			this._cancelDownloadFlag = true;
			if (this._downloadSequenceExecutor.WorkerCount > 0)
			{
				this._downloadSequenceExecutor.Cancel();
				foreach (ExamData examData in this._examDatas)
				{
					if (examData.DownloadState == DownloadState.Downloading)
					{
						examData.DownloadState = DownloadState.Idle;
					}
				}
			}
		}

		/// <summary>
		/// Cancels downloads, resets every item to Idle, and clears the account's ExamRecords
		/// folder on a worker thread. When the report editor page is open, the selected record's id
		/// is passed on so its report cache is kept.
		/// </summary>
		public async Task ClearDownLoadExamDatas()
		{
			this.CancelDownloadLeftImages();
			foreach (ExamData examData in this._examDatas)
			{
				examData.DownloadState = DownloadState.Idle;
			}
			string recordPath = Path.Combine(this._platformManager.AccountIdFolder, "ExamRecords");
			string selectedExamRecordId = string.Empty;
			if (this._examRecordManager.SelectedExamRecord != null)
			{
				INewReportEditorPageViewModel pageViewModel = this._uiManager.GetPageViewModel<INewReportEditorPageViewModel>();
				if (pageViewModel != null && pageViewModel.IsOpened)
				{
					selectedExamRecordId = this._examRecordManager.SelectedExamRecord.Id;
				}
			}
			if (Directory.Exists(recordPath))
			{
				await Task.Run(delegate()
				{
					this.DeleteFolderAndFilesCheckReport(recordPath, selectedExamRecordId);
				});
			}
		}

		/// <summary>
		/// For each record folder, local reports count only if Reports/LocalReports holds files.
		/// The folder's contents are cleaned first, and the folder itself is removed only when it
		/// has no local reports and its report cache may go. Errors per folder are logged and the
		/// loop continues.
		/// </summary>
		private void DeleteFolderAndFilesCheckReport(string directoryPath, string recordId)
		{
			try
			{
				if (!Directory.Exists(directoryPath))
				{
					return;
				}
				foreach (string recordFolder in Directory.GetFileSystemEntries(directoryPath))
				{
					bool hasLocalReports = false;
					string path = Path.Combine(recordFolder, "Reports", "LocalReports");
					if (Directory.Exists(path) && Directory.GetFiles(path).Count<string>() > 0)
					{
						hasLocalReports = true;
					}
					bool isDeleteReportCache = true;
					if (!string.IsNullOrEmpty(recordId))
					{
						// Uses a substring match, so any record folder path containing the id text
						// keeps its report cache.
						isDeleteReportCache = !recordFolder.Contains(recordId);
					}
					this.DeleteFolderAndFiles(recordFolder, hasLocalReports, isDeleteReportCache);
					try
					{
						if (!hasLocalReports && isDeleteReportCache && Directory.Exists(recordFolder))
						{
							Directory.Delete(recordFolder, true);
						}
					}
					catch (Exception ex)
					{
						Logger.WriteLineError(string.Format("Delete folder error,{0},{1}", recordFolder, ex));
					}
				}
			}
			catch (Exception ex)
			{
				Logger.WriteLineError(string.Format("Delete all files error：{0}", ex));
			}
		}

		/// <summary>
		/// Recursive cleanup with path-substring rules. "Reports" entries are skipped entirely when
		/// the report cache is kept. "AIDiagnosisImages" is kept when local reports exist or the
		/// cache is kept. "LocalReports" paths are never touched. Example with local reports
		/// present: image files are deleted, AIDiagnosisImages stays, and Reports is emptied except
		/// LocalReports but not removed.
		/// </summary>
		private void DeleteFolderAndFiles(string directoryPath, bool isExistLocalReports, bool isDeleteReportCache)
		{
			try
			{
				if (!Directory.Exists(directoryPath))
				{
					return;
				}
				foreach (string entryPath in Directory.GetFileSystemEntries(directoryPath))
				{
					if (isDeleteReportCache || !entryPath.Contains("Reports"))
					{
						if (isExistLocalReports || !isDeleteReportCache)
						{
							if (entryPath.Contains("AIDiagnosisImages"))
							{
								continue;
							}
						}
						if (!entryPath.Contains("LocalReports"))
						{
							if (File.Exists(entryPath))
							{
								// Clearing the attributes first lets read-only files be deleted.
								File.SetAttributes(entryPath, FileAttributes.Normal);
								File.Delete(entryPath);
							}
							else
							{
								this.DeleteFolderAndFiles(entryPath, isExistLocalReports, isDeleteReportCache);
							}
							if ((!isExistLocalReports && isDeleteReportCache) || !entryPath.Contains("Reports"))
							{
								try
								{
									if (Directory.Exists(entryPath))
									{
										// A non-recursive Directory.Delete throws on a folder that
										// is not empty. Such a folder is left in place and the
										// error is logged.
										Directory.Delete(entryPath);
									}
								}
								catch (Exception ex)
								{
									Logger.WriteLineError(string.Format("Delete folder error,path:{0},{1}", entryPath, ex));
								}
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				Logger.WriteLineError(string.Format("Delete all files error,path:{0},{1}", directoryPath, ex));
			}
		}

		/// <summary>
		/// Blank input returns the translated "NoValue" text. A present account detail with the
		/// default permission value sees the full text. Otherwise the text is masked with '*': a
		/// negative length argument keeps a third of the characters visible (at least 1), and any
		/// other value keeps 3, or 1 for texts shorter than 3. Example: "Alexander" gives
		/// "Ale******" and "Li" gives "L*".
		/// </summary>
		public string GetPatientInfoByUserPermission(string patientValue, int setonlydisplayInfoLength = -1)
		{
			if (string.IsNullOrWhiteSpace(patientValue))
			{
				return TranslateHelper.Translate("NoValue");
			}
			AccountDetail currentAccountDetail = AppManager.Instance.GetManager<IAccountManager>().CurrentAccountDetail;
			if (currentAccountDetail != null && currentAccountDetail.UserPermission == default(UserPermissions))
			{
				return patientValue;
			}
			int nameLength = patientValue.Length;
			int visibleLength = (setonlydisplayInfoLength < 0) ? ((nameLength / 3 == 0) ? 1 : (nameLength / 3)) : ((nameLength / 3 == 0) ? 1 : 3);
			string value = new string('*', nameLength - visibleLength);
			return patientValue.Substring(0, visibleLength) + value;
		}

		/// <summary>
		/// Ignores senders that are not display channels. The progress fraction becomes a floored
		/// percent, so 0.456 gives 45. The patient name comes from the stored record, and a missing
		/// record yields the masked "NoValue" text.
		/// </summary>
		private void OnExamDataDownloadInfoChanged(object sender, DownloadProgressEventArgs downloadProgressEventArgs)
		{
			IDisplayChannel displayChannel = sender as IDisplayChannel;
			if (displayChannel != null)
			{
				ExamData examData = displayChannel.ExamData;
				double arg = Math.Floor(downloadProgressEventArgs.Progress * 100.0);
				ExamRecord examRecord = this._localDataManager.Get<ExamRecord>(examData.ExamRecordId);
				string value = (examRecord == null) ? string.Empty : examRecord.PatientName;
				this.OnExamDataDownloadInfoChanged(new ExamDataDownloadArgs(examData, arg, this.GetPatientInfoByUserPermission(value, -1)));
			}
		}

		/// <summary>
		/// Acts only for the default StorageType. Each downloaded file with a path is copied into
		/// cacheFolder under its name without the extension, and the folder is created when
		/// missing. An existing copy is replaced only when it is smaller than the source. Example:
		/// a 800-byte copy of a 1000-byte file is replaced, while an equal or larger copy stays.
		/// </summary>
		public void SyncExamDataCache(string examRecordId, string cacheFolder)
		{
			if (this._vCloudClientManager.Remedical.StorageType == default(StorageType))
			{
				IEnumerable<DownloadedExamDataInfo> items = this._localDataManager.GetMany<DownloadedExamDataInfo>((DownloadedExamDataInfo x) => x.ExamRecordId == examRecordId);
				if (items != null)
				{
					if (!Directory.Exists(cacheFolder))
					{
						Directory.CreateDirectory(cacheFolder);
					}
					foreach (DownloadedExamDataInfo downloadedExam in items)
					{
						string filePath = downloadedExam.FilePath;
						if (!string.IsNullOrEmpty(filePath))
						{
							string cachedFilePath = Path.Combine(cacheFolder, Path.GetFileNameWithoutExtension(filePath));
							if (File.Exists(cachedFilePath))
							{
								if (new FileInfo(cachedFilePath).Length < new FileInfo(filePath).Length)
								{
									File.SetAttributes(cachedFilePath, FileAttributes.Normal);
									File.Delete(cachedFilePath);
									File.Copy(filePath, cachedFilePath);
								}
							}
							else
							{
								File.Copy(filePath, cachedFilePath);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Sends the comment to the server and copies the server-assigned id, creator and times
		/// into the caller's object. That same object is then appended to the matching item in the
		/// current list, if one exists. Server errors propagate to the caller.
		/// </summary>
		public async Task CreateCommentAsync(ExamDataComment dataComment)
		{
			string examDataId = dataComment.ExamDataId;
			double score = dataComment.Score;
			string content = dataComment.Content;
			ExamDataComment examDataComment = await this._vCloudClientManager.Remedical.AddExamDataCommentAsync(examDataId, score, content);
			dataComment.CreatorId = examDataComment.CreatorId;
			dataComment.CreateTime = examDataComment.CreateTime;
			dataComment.ModifyTime = examDataComment.ModifyTime;
			dataComment.Id = examDataComment.Id;
			ExamData examData = this._examDatas.FirstOrDefault((ExamData x) => x.Id == dataComment.ExamDataId);
			if (examData != null)
			{
				examData.Comments.Add(dataComment);
			}
		}

		/// <summary>
		/// Only ModifyTime is taken from the server reply. The in-memory comment lists are not
		/// touched.
		/// </summary>
		public async Task UpdateCommentAsync(ExamDataComment dataComment)
		{
			string id = dataComment.Id;
			double score = dataComment.Score;
			string content = dataComment.Content;
			DateTime modifyTime = await this._vCloudClientManager.Remedical.UpdateExamDataCommentAsync(id, score, content);
			dataComment.ModifyTime = modifyTime;
		}

		/// <summary>
		/// Passes the record id straight to the local store's Delete for ExamData. The in-memory
		/// list stays as it is.
		/// </summary>
		public void DeleteExamDatasByRecordId(string examRecordId)
		{
			this._localDataManager.Delete<ExamData>(examRecordId);
		}

		protected virtual void OnExamDataCollectionChanged(CollectionChangedArgs<ExamData> e)
		{
			EventHandler<CollectionChangedArgs<ExamData>> examDataCollectionChanged = this.ExamDataCollectionChanged;
			if (examDataCollectionChanged == null)
			{
				return;
			}
			examDataCollectionChanged(this, e);
		}

		/// <summary>
		/// Cancels the thumbnail and download queues when managed resources are disposed.
		/// </summary>
		protected override void OnDisposeManagedResource()
		{
			this._examThumbnailImageLoader.Cancel();
			this._downloadSequenceExecutor.Cancel();
		}

		/// <summary>
		/// Clears only the in-memory list. Stored items and queued work remain.
		/// </summary>
		public void ClearCache()
		{
			this._examDatas.Clear();
		}

		protected virtual void OnExamDataDownloadInfoChanged(ExamDataDownloadArgs e)
		{
			EventHandler<ExamDataDownloadArgs> examDataDownloadInfoChanged = this.ExamDataDownloadInfoChanged;
			if (examDataDownloadInfoChanged == null)
			{
				return;
			}
			examDataDownloadInfoChanged(this, e);
		}

		public void RaiseDownloadingEvent(string status)
		{
			EventHandler<string> examDataDownLoading = this.ExamDataDownLoading;
			if (examDataDownLoading == null)
			{
				return;
			}
			examDataDownLoading(this, status);
		}

		public void Clear_examDatas()
		{
			this._examDatas.Clear();
		}

		public string PackingReport(List<string> TerminalRecordIds)
		{
			return this._vCloudClientManager.Remedical.PackingReport(TerminalRecordIds);
		}

		public GetPackingReportFileInfos GetPackingReportFile(string ReportToken, long FilePosition)
		{
			return this._vCloudClientManager.Remedical.GetPackingReportFile(ReportToken, FilePosition);
		}

		/// <summary>
		/// Sums the scores of all QC entries the server returns for the selected record, so a
		/// selected record is required. The score is shown only when groups exist. The sum is
		/// divided by _imageNumber from the last load and rounded to one decimal. Example: scores
		/// 80, 90 and 70 with 4 images give 60.0. With _imageNumber 0 the double division yields
		/// Infinity or NaN rather than throwing. Errors are logged.
		/// </summary>
		public async Task ExamDataManager_OnSubmitQCHandler(object sender, EventArgs e)
		{
			try
			{
				double sum = 0.0;
				IExamRecordManager manager = AppManager.Instance.GetManager<IExamRecordManager>();
				GetAllQCInfosOfPicAndVideoByRecordIdReturnResult qcAllList = this._vCloudClientManager.Remedical.GetAllQCInfosOfPicAndVideoByRecordId(manager.SelectedExamRecord.Id);
				foreach (QualityControlGroupMessage2 qualityGroupEntity in qcAllList.QualityControlGroupDatas)
				{
					foreach (QualityControlMessage2 qualityEntityinfo in qualityGroupEntity.QualityControlDatas)
					{
						sum += qualityEntityinfo.Score;
					}
				}
				if (qcAllList.QualityControlGroupDatas.Count <= 0 || qcAllList.QualityControlGroupDatas == null)
				{
					this.IfShowAverageScore = false;
				}
				else
				{
					this.IfShowAverageScore = true;
				}
				this.averageScore = sum / this._imageNumber;
				this.averageScore = Math.Round(this.averageScore, 1);
			}
			catch (Exception ex)
			{
				Logger.WriteLineError(string.Format("ExamDataManager ExamDataManager_OnSubmitQCHandler error:{0}", ex));
			}
		}

		private const string ReportsFolder = "Reports";

		private const string LocalReportsFolder = "LocalReports";

		private const string AIDiagnosisImagesFolder = "AIDiagnosisImages";

		private readonly IPlatformManager _platformManager;

		private readonly IUIManager _uiManager;

		private readonly IAccountManager _accountManager;

		private readonly IAIDiagnosisManager _aiDiagnosisManager;

		private readonly IExamRecordManager _examRecordManager;

		private readonly IvCloudClientManager _vCloudClientManager;

		/// <summary>
		/// One loader per manager. Its queued batches outlive list reloads until Cancel is called.
		/// </summary>
		private readonly ExamDataManager.ExamThumbnailImageLoader _examThumbnailImageLoader = new ExamDataManager.ExamThumbnailImageLoader();

		private readonly ILocalDataManager _localDataManager;

		private readonly ICarotidManager _carotidManager;

		private readonly ISystemManager _systemManager;

		private readonly BoolParameter _aiDiagnosis;

		/// <summary>
		/// The same object that ExamDatas returns. It is replaced only in the constructor and
		/// otherwise cleared and refilled in place.
		/// </summary>
		public NotificationList<ExamData> _examDatas;

		private bool _cancelDownloadFlag;

		/// <summary>
		/// Reused across exports (cleared, not replaced) and handed by reference to
		/// ExamDataDownLoaded subscribers.
		/// </summary>
		private List<string> _folderToExport;

		private string _folder;

		/// <summary>
		/// Queue for single-item downloads, used by DownLoad and DownLoadLeftImages.
		/// </summary>
		private readonly SequenceExecutor<ExamData> _downloadSequenceExecutor = new SequenceExecutor<ExamData>("DownloadExamData");

		/// <summary>
		/// Queue for AI result groups filled by UpdateAIDiagResults. Each list reload cancels it.
		/// </summary>
		private readonly SequenceExecutor<List<ExamData>> _downloadAIDiagnosisSequenceExecutor = new SequenceExecutor<List<ExamData>>("DownloadAIDiagnosis");

		/// <summary>
		/// Ids of items whose download delegate has started, with the id stored as both key and
		/// value. It is written by workers and read on the caller's thread, so a concurrent
		/// dictionary is used.
		/// </summary>
		private readonly ConcurrentDictionary<string, string> _downloadingList = new ConcurrentDictionary<string, string>();

		private object _examDataDownLoadActionLock = new object();

		private int _imageNumber;

		private double _averageScore;

		/// <summary>
		/// Items queued by the current export. When it empties during an export,
		/// OnDownloadingExamData reports success.
		/// </summary>
		private NotificationList<ExamData> _downloadingExamData;

		/// <summary>
		/// Queues preview batches and loads each with one server request for all its tokens. Only
		/// items without preview bytes are filled and stored. The preview event is raised after
		/// every batch, whether it succeeded or not.
		/// </summary>
		private class ExamThumbnailImageLoader
		{
			private string ExamRecordId
			{
				get
				{
					return this._examRecordId;
				}
				set
				{
					if (this._examRecordId != value)
					{
						this._examRecordId = value;
					}
				}
			}

			public event EventHandler<IList<ExamData>> ExamDataPreviewImageLoaded;

			public void Add(List<ExamData> list)
			{
				this._loadPreivewImages.Add(new Func<IList<ExamData>, bool>(this.LoadPreviewImages), list);
			}

			private bool LoadPreviewImages(IList<ExamData> examDatas)
			{
				try
				{
					this.ExamRecordId = examDatas.Select((ExamData x) => x.ExamRecordId).FirstOrDefault<string>();
					List<string> tokens = examDatas.Select((ExamData x) => x.PreviewFileTokenString).ToList<string>();
					IEnumerable<byte[]> files = this._vCloudClientManager.Remedical.GetFiles(this.ExamRecordId, tokens, null, 5000);
					List<byte[]> previewImages = (files != null) ? files.ToList<byte[]>() : null;
					// Files are matched to items by position, so file i belongs to examDatas[i].
					// If fewer files come back than tokens were sent, none are applied.
					if (previewImages != null && tokens.Count > 0 && previewImages.Count >= tokens.Count)
					{
						for (int i = 0; i < tokens.Count; i++)
						{
							byte[] previewImageBytes = examDatas[i].PreviewImageBytes;
							if (previewImageBytes == null || previewImageBytes.Length == 0)
							{
								examDatas[i].PreviewImageBytes = previewImages[i];
								Logger.WriteLineError("LoadPreviewImages success exam record id is " + this.ExamRecordId + ", exam data id is " + examDatas[i].Id);
								this._localDataManager.Store<ExamData>(examDatas[i]);
							}
						}
					}
				}
				catch (Exception ex)
				{
					Logger.WriteLineError(string.Format("LoadPreviewImages {0} exam record id is {1}", ex, this.ExamRecordId));
					// On error the remembered record id is reset and any open client leaf is
					// closed and dropped.
					this._examRecordId = string.Empty;
					ClientLeaf clientLeaf = this._clientLeaf;
					if (clientLeaf != null)
					{
						clientLeaf.Close();
					}
					this._clientLeaf = null;
				}
				EventHandler<IList<ExamData>> examDataPreviewImageLoaded = this.ExamDataPreviewImageLoaded;
				if (examDataPreviewImageLoaded != null)
				{
					examDataPreviewImageLoaded(this, examDatas);
				}
				return true;
			}

			public void Cancel()
			{
				this._loadPreivewImages.Cancel();
			}

			private readonly SequenceExecutor<IList<ExamData>> _loadPreivewImages = new SequenceExecutor<IList<ExamData>>("LoadPreviewImages");

			private readonly IvCloudClientManager _vCloudClientManager = AppManager.Instance.GetManager<IvCloudClientManager>();

			private readonly ILocalDataManager _localDataManager = AppManager.Instance.GetManager<ILocalDataManager>();

			private string _examRecordId;

			private ClientLeaf _clientLeaf;
		}
	}
}
