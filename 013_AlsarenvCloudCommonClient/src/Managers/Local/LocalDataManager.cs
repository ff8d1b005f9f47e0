/*
 * Routes every save, load and delete for local client data to up to three backends: a database
 * storage, a per-type file storage taken from a type map, and a user-data storage. The backend is
 * chosen by which marker interfaces (IFileStorage, ILocalDbStorage, IUserStorageData) the model
 * type implements, and a type with several markers is handled by each matching backend in turn.
 * The constructor makes sure the VCloud folder exists, builds the type map and loads the last
 * login profile. LoadDataBeforeShowMainPage then runs Initialize, which picks the account and
 * user-data folders and only then initializes every storage with the account id.
 * AutoClearVCloudFolder measures the storage folders on a background task and, once an upper bound
 * is reached, asks the largest storages to delete files toward a lower bound.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.IO;
using Alsaren.IUS.Common.Interfaces;
using Alsaren.IUS.Common.Client;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Community;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Parameter;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Report;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.RemoteConsultation;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Term;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Carotid;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Teaching;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Training;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.VBoxNetWork;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.FrontPage;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Global;
using Alsaren.vCloud.Report.Shared.Models;

namespace Alsaren.vCloud.Common.Client.Managers.Local
{
    /// <summary>
    /// Class for all local data functions ex: Acount profile
    /// </summary>
    public class LocalDataManager : ClientManager, ILocalDataManager
    {

        #region Fields

        /// <summary>
        /// Folder level that Initialize puts between the storage root and the account id when it
        /// builds the user-data path.
        /// </summary>
        const string UserDataFolderDirectoryName = "UserStorage";
        readonly UserDataStorage _userDataStorage;
        /// <summary>
        /// Maps an exact model type to the file storage that handles it. Several keys share one
        /// instance: for example, seven exam-related types all map to the same ExamRecordStorage. A
        /// type that is not registered under its exact Type, including a subclass of a registered
        /// type, does not match.
        /// </summary>
        readonly Dictionary<Type, StorageBase> _fileStorages;
        readonly DbStorage _dbStorage;

        readonly IPlatformManager _platformManager;

        #endregion

        #region Properties
        /// <summary>
        /// 取得目前登入的帳號，若從未登入過則為 null
        /// </summary>
        public string AccountId
        {
            // Null until a profile with a last login has been loaded, and null again after
            // dispose.
            get { return ProfileOfLastLogin?.AccountId; }
        }
        /// <summary>
        /// Gets the account profile configuration
        /// </summary>
        /// <value>The account profile configuration</value>
        public AccountProfileConfig AccountProfileConfig { get; private set; }
        /// <summary>
        /// 使用者上一次登入所使用的帳號憑證
        /// </summary>
        public AccountProfile ProfileOfLastLogin
        {
            // Each null-conditional step turns a missing config, item or profile into null instead
            // of an exception.
            get { return AccountProfileConfig?.AccountProfileItem?.ProfileOfLastLogin; }
        }
        public List<string> SearchedAllIds { get; set; }
        #endregion

        #region Constructors

        /// <summary>
        /// ctor
        /// </summary>
        public LocalDataManager()
        {
            // The platform manager must already be registered with AppManager, because every
            // folder path below comes from it.
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            var localFolderDirectory = new DirectoryInfo(_platformManager.VCloudFolder);
            if (!localFolderDirectory.Exists)
            {
                localFolderDirectory.Create();
                // Refresh updates the cached state of the DirectoryInfo after Create, so later
                // reads of Exists are current.
                localFolderDirectory.Refresh();
            }
            if (_platformManager.OSType == OSType.Android)
            {
                // On Android, an empty .nomedia file in a folder tells the media scanner to skip
                // that folder, so stored images and videos stay out of the gallery.
                string nomediaPath = Path.Combine(_platformManager.VCloudFolder, ".nomedia");
                if (!File.Exists(nomediaPath))
                {
                    File.Create(nomediaPath);
                }
            }
            // Each storage is created once. A storage that is listed under several types in the
            // map below is the same shared instance for all of them.
            _dbStorage = new DbStorage();
            ChatStorage chatStorage = new ChatStorage();
            ExamRecordStorage examRecordStorage = new ExamRecordStorage();
            ReportStorage reportStorage = new ReportStorage();
            TermTemplateStorage termStorage = new TermTemplateStorage();
            AccountStorage accountStorage = new AccountStorage();
            SettingStorage settingStorage = new SettingStorage();
            TerminalImageStorage terminalImageStorage = new TerminalImageStorage();
            CourseStorage courseStorage = new CourseStorage();
            ReportTitleStorage reportTitlePathProvider = new ReportTitleStorage();
            VideoStorage videoStorage = new VideoStorage();
            VersionStorage versionStorage = new VersionStorage();
            ReportTemplateStorage reportTemplateStorage = new ReportTemplateStorage();
            Carotid3DStorage carotid3DStorage = new Carotid3DStorage();
            TeachingStorage teachingStorage = new TeachingStorage();
            ConsultationRecordStorage consultationRecordStorage = new ConsultationRecordStorage();
            FrontPageStorage frontPageStorage = new FrontPageStorage();
            PrivacyStorage privacyStorage = new PrivacyStorage();
            var vboxNetworkStorage = new VBoxNetworkStorage();

            // Lookups use the exact Type as key. Store and Delete(model) use the runtime type,
            // while the generic overloads use typeof(T).
            _fileStorages = new Dictionary<Type, StorageBase>
            {
                { typeof(LocalMessage), chatStorage },
                { typeof(ExamData), examRecordStorage },
                { typeof(DownloadedExamDataInfo), examRecordStorage },
                { typeof(ObGraphImage), examRecordStorage },
                { typeof(WorkSheetImage), examRecordStorage },
                { typeof(LocalExamImage), examRecordStorage },
                { typeof(AIDiagnosisImage), examRecordStorage },
                { typeof(CarotidAIMeasureImage), examRecordStorage },
                { typeof(ReportInfo), reportStorage },
                { typeof(UploadInfo), reportStorage },
                { typeof(TemplateStorageInfo), termStorage },
                { typeof(RemoteImage), reportStorage },
                { typeof(AccountProfileConfig), accountStorage },
                { typeof(SectionParameters), settingStorage },
                { typeof(ImageDownloadData), chatStorage },
                { typeof(AudioDownloadData), chatStorage },
                { typeof(UserPickedImage), chatStorage },
                { typeof(ImageData), accountStorage },
                { typeof(LocalChatTable), chatStorage },
                { typeof(TerminalImageData), terminalImageStorage },
                { typeof(CourseImageData), courseStorage },
                { typeof(UserRecordAudio), chatStorage },
                { typeof(CourseExtensions), courseStorage },
                { typeof(ReportTitles), reportTitlePathProvider },
                { typeof(VideoPostorData), videoStorage },
                { typeof(VersionInfo), versionStorage },
                { typeof(ReportTemplateDocument), reportTemplateStorage },
                { typeof(Carotid3DFile), carotid3DStorage },
                { typeof(Carotid3DTokensInfo), carotid3DStorage },
                { typeof(TeachingImageData), teachingStorage },
                { typeof(TeachingImagePreviewData), teachingStorage },
                { typeof(ConsultationRecordImage), consultationRecordStorage },
                { typeof(LocalRemedicalRecordImage), consultationRecordStorage },
                { typeof(ConsultationRecordVideo), consultationRecordStorage },
                { typeof(ConsultationReportInfo), consultationRecordStorage },
                { typeof(ConsultationReportUploadInfo), consultationRecordStorage },
                { typeof(FrontPageImageData), frontPageStorage },
                { typeof(CourseBackgroundImageData), courseStorage },
                { typeof(PrivacyInfo), privacyStorage },
                { typeof(ConsulationDataMapping), consultationRecordStorage },
                { typeof(VBoxNetWorkData), vboxNetworkStorage },
                { typeof(ImageDataSignature), accountStorage },
                { typeof(UserPickedVideo), chatStorage },
                { typeof(VideoDownloadData), chatStorage }
            };
            Logger.WriteLineInfo("LocalDataManager _fileStorages");
            // This must run after _fileStorages is filled, because Get dispatches through the map.
            // Get(string) never touches _userDataStorage, so creating that storage afterwards is
            // fine. A null result is not caught here; Initialize later reads AccountProfileConfig
            // without a null check.
            AccountProfileConfig = Get<AccountProfileConfig>("LoginProfile.prof");
            _userDataStorage = new UserDataStorage();
            Logger.WriteLineInfo("LocalDataManager AccountProfileConfig");
        }
        /// <summary>
        /// Interface Load Data Before Show Main Page
        /// </summary>
        public void LoadDataBeforeShowMainPage()
        {
            Logger.WriteLineInfo("Begin LocalDataManager OnLogin ");
            // Initialize returns without setting any folders or initializing storages when there
            // is no last-login profile or its account id is blank.
            Initialize();
            Logger.WriteLineInfo("End LocalDataManager OnLogin ");
        }

        /// <summary>
        /// Dispose
        /// </summary>
        protected override void OnDisposeManagedResource()
        {
            // After this, AccountId and ProfileOfLastLogin both read as null.
            AccountProfileConfig = null;
        }

        #endregion

        #region Data Manipulation
        /// <summary>
        /// Gets all rows of table that matches the query.
        /// </summary>
        /// <returns>The table content.</returns>
        /// <param name="query">sql string</param>
        /// <param name="args">parameters for sql</param>
        /// <typeparam name="T">Type of data</typeparam>
        public List<T> Query<T>(string query, params object[] args) where T : class, ILocalDbStorage
        {
            // The query runs against _dbStorage, which receives the account id only in Initialize.
            return _dbStorage.Query<T>(query, args);
        }
        /// <summary>
        /// Executes the SQLite query.
        /// </summary>
        /// <returns>The executed query.</returns>
        /// <param name="query">sql query string</param>
        /// <param name="args">Parameter of sql string</param>
        public int Execute(string query, params object[] args)
        {
            return _dbStorage.Execute(query, args);
        }
        /// <summary>
        /// Stores the single storage item.
        /// </summary>
        /// <typeparam name="T">The 1st type parameter.</typeparam>
        /// <param name="model">Model.</param>
        public void Store<T>(T model) where T : class, IStorage
        {
            // A null model gives a null type, and every 'is' check below is then false, so storing
            // null does nothing and throws nothing.
            Type type = model?.GetType();

            // The checks are not exclusive. A model that implements several markers is written to
            // the file storage first, then to the database, then to user data.
            if (model is IFileStorage)
            {
                if (_fileStorages.ContainsKey(type))
                {
                    _fileStorages[type].Store(model);
                }
                else
                {
                    // The exception comes before the database and user-data checks, so nothing is
                    // written for an unregistered file type.
                    throw new NotSupportedException("Store single storage item failed: Not support storage type.");
                }
            }
            if (model is ILocalDbStorage)
            {
                _dbStorage.Store(model);
            }

            if (model is IUserStorageData)
            {
                _userDataStorage.Store(model);
            }
        }
        /// <summary>
        /// Stores multiple storage items.
        /// </summary>
        /// <typeparam name="T">The 1st type parameter.</typeparam>
        /// <param name="models">Models.</param>
        public void StoreMany<T>(IList<T> models) where T : class, IStorage
        {
            // Dispatch uses the declared T, not each element's runtime type. Unlike Store, items
            // marked IUserStorageData are not passed to the user-data storage here.
            Type type = typeof(T);

            if (typeof(IFileStorage).IsAssignableFrom(type))
            {
                if (_fileStorages.ContainsKey(type))
                {
                    _fileStorages[type].StoreMany(models);
                }
                else
                {
                    throw new NotSupportedException("Store many storage items failed: Not support storage type.");
                }
            }
            if (typeof(ILocalDbStorage).IsAssignableFrom(type))
            {
                _dbStorage.StoreMany(models);
            }
        }
        /// <summary>
        /// Deletes the single storage item.
        /// </summary>
        /// <typeparam name="T">The 1st type parameter.</typeparam>
        /// <param name="model">Model.</param>
        public void Delete<T>(T model) where T : class, IStorage
        {
            // There is no null-conditional here, so a null model throws NullReferenceException
            // before any backend is reached.
            Type type = model.GetType();

            if (model is IFileStorage)
            {
                if (_fileStorages.ContainsKey(type))
                {
                    _fileStorages[type].Delete(model);
                }
                else
                {
                    throw new NotSupportedException("Delete single storage item failed: Not support storage type.");
                }
            }
            // The 'as' cast is used so that the typed reference can be passed straight to the
            // database storage.
            var storageData = model as ILocalDbStorage;
            if (storageData != null)
            {
                _dbStorage.Delete(storageData);
            }
            if (model is IUserStorageData)
            {
                _userDataStorage.Delete(model);
            }
        }

        /// <summary>
        /// Deletes the single storage item.
        /// </summary>
        /// <typeparam name="T">The 1st type parameter.</typeparam>
        /// <param name="id">Identifier.</param>
        public void Delete<T>(string id) where T : class, IStorage
        {
            // The database delete runs first. An unregistered file type is skipped silently here,
            // whereas Delete(model) throws for it.
            Type type = typeof(T);
            if (typeof(ILocalDbStorage).IsAssignableFrom(type))
            {
                _dbStorage.Delete<T>(id);
            }
            if (typeof(IFileStorage).IsAssignableFrom(type))
            {
                if (_fileStorages.ContainsKey(type))
                {
                    // ExamData ids are deleted through DeleteExamDatas instead of the generic
                    // Delete. Because of the 'as' cast with ?., nothing is deleted from files if
                    // the registered storage is not an ExamRecordStorage.
                    if (type == typeof(ExamData))
                    {
                        var examRecordStorage = _fileStorages[type] as ExamRecordStorage;
                        examRecordStorage?.DeleteExamDatas(id);
                    }
                    else
                    {

                        _fileStorages[type].Delete<T>(id);
                    }
                }
            }
        }

        /// <summary>
        /// Deletes the single storage item.
        /// </summary>
        /// <typeparam name="T">The 1st type parameter.</typeparam>
        /// <param name="func">Method that return true when the data is needed to be deleted.</param>
        public void Delete<T>(Expression<Func<T, bool>> func) where T : class, IStorage
        {
            // The same predicate expression is given to each matching backend. No exception is
            // raised when the type has no file storage registered.
            Type type = typeof(T);
            if (typeof(ILocalDbStorage).IsAssignableFrom(type))
            {
                _dbStorage.Delete(func);
            }
            if (typeof(IFileStorage).IsAssignableFrom(type))
            {
                if (_fileStorages.ContainsKey(type))
                {
                    _fileStorages[type].Delete(func);
                }
            }
        }
        /// <summary>
        /// Deletes the multiple storage items.
        /// </summary>
        /// <typeparam name="T">The 1st type parameter.</typeparam>
        /// <param name="ids">Identifiers.</param>
        public void DeleteMany<T>(IList<string> ids) where T : class, IStorage
        {
            // The database is handled before files, and unregistered file types are skipped
            // without an error.
            Type type = typeof(T);
            if (typeof(ILocalDbStorage).IsAssignableFrom(type))
            {
                _dbStorage.DeleteMany<T>(ids);
            }
            if (typeof(IFileStorage).IsAssignableFrom(type))
            {
                if (_fileStorages.ContainsKey(type))
                {
                    _fileStorages[type].DeleteMany<T>(ids);
                }
            }
        }
        /// <summary>
        /// Deletes the multiple storage items.
        /// </summary>
        /// <typeparam name="T">The 1st type parameter.</typeparam>
        /// <param name="models">Models.</param>
        public void DeleteMany<T>(IEnumerable<T> models) where T : class, IStorage
        {
            // Each model is sent through Delete(model) by its own runtime type. A null element or
            // an unregistered file type throws partway through, and the models already deleted
            // stay deleted.
            foreach (var model in models)
            {
                Delete(model);
            }
        }
        /// <summary>
        /// Deletes all data of corresponding type.
        /// </summary>
        /// <typeparam name="T">The 1st type parameter.</typeparam>
        public void DeleteAll<T>() where T : class, IStorage
        {
            // Files are handled first, so an unregistered file type throws before any database
            // rows are removed.
            Type type = typeof(T);
            if (typeof(IFileStorage).IsAssignableFrom(type))
            {
                if (_fileStorages.ContainsKey(type))
                {
                    _fileStorages[type].DeleteAll<T>();
                }
                else
                {
                    throw new NotSupportedException("Delete single storage item failed: Not support storage type.");
                }
            }
            if (typeof(ILocalDbStorage).IsAssignableFrom(type))
            {
                _dbStorage.DeleteAll<T>();
            }
        }
        /// <summary>
        /// Gets the storage items by id.
        /// </summary>
        /// <returns>The storage item.</returns>
        /// <param name="id">identifier</param>
        /// <typeparam name="T">Storage model type.</typeparam>
        public T Get<T>() where T : class, IStorage
        {
            // Returns null when GetAll yields no items. It throws NotSupportedException in the
            // same cases GetAll does.
            return GetAll<T>()?.FirstOrDefault();
        }

        /// <summary>
        /// Checks run in a fixed order: both markers, then database only, then file only, then
        /// throw. For a type with both markers, the database row is loaded first and then handed to
        /// the file storage.
        /// </summary>
        public T Get<T>(string id) where T : class, IStorage
        {
            Type type = typeof(T);

            if (typeof(IFileStorage).IsAssignableFrom(type) && typeof(ILocalDbStorage).IsAssignableFrom(type))
            {
                T item = _dbStorage.Get<T>(id);
                if (_fileStorages.ContainsKey(type))
                {
                    // The database item, not the id, is passed to the file storage, and its return
                    // value replaces item.
                    item = _fileStorages[type].Get<T>(item);
                }
                return item;
            }
            if (typeof(ILocalDbStorage).IsAssignableFrom(type))
            {
                return _dbStorage.Get<T>(id);
            }
            if (typeof(IFileStorage).IsAssignableFrom(type))
            {
                if (_fileStorages.ContainsKey(type))
                {
                    return _fileStorages[type].Get<T>(id);
                }
            }
            throw new NotSupportedException("Get single storage item failed: Not support storage type.");
        }

        /// <summary>
        /// Gets all storage items.
        /// </summary>
        /// <returns>The all storage items.</returns>
        public IEnumerable<T> GetAll<T>() where T : class, IStorage
        {
            Type type = typeof(T);

            if (typeof(IFileStorage).IsAssignableFrom(type) && typeof(ILocalDbStorage).IsAssignableFrom(type))
            {
                // ToList materializes the rows, so the same instances go to the file storage and
                // back to the caller. The file storage's return value is discarded here, so only
                // changes it makes to each item in place are visible.
                List<T> items = _dbStorage.GetAll<T>().ToList();
                if (_fileStorages.ContainsKey(type))
                {
                    foreach (T item in items)
                    {
                        _fileStorages[type].Get(item);
                    }
                }
                return items;
            }
            if (typeof(ILocalDbStorage).IsAssignableFrom(type))
            {
                // The database result is returned as it is, whereas GetMany copies it into a list.
                return _dbStorage.GetAll<T>();
            }
            if (typeof(IFileStorage).IsAssignableFrom(type))
            {
                if (_fileStorages.ContainsKey(type))
                {
                    return _fileStorages[type].GetAll<T>();
                }
            }
            throw new NotSupportedException("Get all storage items failed: Not support storage type.");
        }
        /// <summary>
        /// Gets multiple storage items.
        /// </summary>
        /// <returns>The many.</returns>
        /// <param name="func">Method that return true when the data is needed.</param>
        /// <typeparam name="T">Storage model type.</typeparam>
        public IEnumerable<T> GetMany<T>(Expression<Func<T, bool>> func) where T : class, IStorage
        {
            Type type = typeof(T);

            if (typeof(IFileStorage).IsAssignableFrom(type) && typeof(ILocalDbStorage).IsAssignableFrom(type))
            {
                List<T> items = _dbStorage.GetMany<T>(func).ToList();
                if (_fileStorages.ContainsKey(type))
                {
                    foreach (T item in items)
                    {
                        _fileStorages[type].Get(item);
                    }
                }
                return items;
            }
            if (typeof(ILocalDbStorage).IsAssignableFrom(type))
            {
                return _dbStorage.GetMany<T>(func).ToList();
            }

            // This point is reached only by types without ILocalDbStorage. File results and
            // user-data results are combined here.
            List<T> list = null;
            if (typeof(IFileStorage).IsAssignableFrom(type))
            {
                if (_fileStorages.ContainsKey(type))
                {
                    list = _fileStorages[type].GetMany(func).ToList();
                }
            }
            if (typeof(IUserStorageData).IsAssignableFrom(type))
            {
                List<T> t = _userDataStorage.GetMany<T>(func).ToList();
                // If the file storage returned items, the user-data items are appended to them;
                // for example, 2 file items and 3 user items give 5. Otherwise the user-data list
                // is used on its own.
                if (list != null && list.Count() > 0)
                {
                    list.AddRange(t);
                }
                else
                {
                    list = t;
                }
            }

            // This throws only when there is neither a registered file storage nor the
            // IUserStorageData marker. A registered storage that matches nothing returns an empty
            // list.
            if (list == null)
            {
                throw new NotSupportedException("Get all storage items failed: Not support storage type.");
            }

            return list;
        }

        #endregion

        #region Private
        /// <summary>
        /// Chooses the account and user-data folders, publishes them, creates them, and initializes
        /// every storage with the account id.
        /// </summary>
        void Initialize()
        {
            var systemManager = AppManager.Instance.GetManager<ISystemManager>();
            // AccountProfileConfig is dereferenced without a check, so a null config loaded in the
            // constructor throws here.
            AccountProfileItem accountProfileItem = AccountProfileConfig.AccountProfileItem;

            if (accountProfileItem == null || accountProfileItem.ProfileOfLastLogin == null)
            {
                return;
            }

            // A whitespace-only account id is logged and the whole initialization is skipped.
            if (string.IsNullOrWhiteSpace(AccountId))
            {
                Logger.WriteLineError("LocalDataManager Initialize AccountId Is null");
                return;
            }

            string accountPath;
            string userDataPath;
            // A disk entry for this account moves both folders under <Disk>/Alsaren.VCloud.
            // Without one, they go under the platform VCloud folder. User data always sits below a
            // UserStorage level, for example <root>/UserStorage/<AccountId>.
            var enumStorageDiskParamter = systemManager.GetParameter<EnumStorageDiskParametrer>("StorageDisks");
            if (enumStorageDiskParamter != null && enumStorageDiskParamter.StorageDiskInfos.Any())
            {
                // Only the first entry for the current account counts. With entries for accounts A
                // and B and B logged in, B's disk is used and A's entry is ignored.
                StorageDiskInfo info = enumStorageDiskParamter.StorageDiskInfos.FirstOrDefault(x => x.AccountId == AccountId);
                if (info != null)
                {
                    accountPath = Path.Combine(info.Disk, "Alsaren.VCloud", AccountId);
                    userDataPath = Path.Combine(info.Disk, "Alsaren.VCloud", UserDataFolderDirectoryName, AccountId);
                }
                else
                {
                    accountPath = Path.Combine(_platformManager.VCloudFolder, AccountId);
                    userDataPath = Path.Combine(_platformManager.VCloudFolder, UserDataFolderDirectoryName, AccountId);
                }
            }
            else
            {
                accountPath = Path.Combine(_platformManager.VCloudFolder, AccountId);
                userDataPath = Path.Combine(_platformManager.VCloudFolder, UserDataFolderDirectoryName, AccountId);
            }
            // Both paths are set on the platform manager before any storage's Initialize runs
            // below.
            _platformManager.AccountIdFolder = accountPath;
            _platformManager.UserDataFolder = userDataPath;

            if (!Directory.Exists(accountPath))
            {
                Directory.CreateDirectory(accountPath);
            }
            if (!Directory.Exists(userDataPath))
            {
                Directory.CreateDirectory(userDataPath);
            }

            _dbStorage.Initialize(AccountId);
            // Distinct collapses the shared instances. Without it, ExamRecordStorage, which is
            // registered under seven types, would be initialized seven times.
            foreach (var dataStorage in _fileStorages.Values.Distinct())
            {
                dataStorage.Initialize(AccountId);
            }

            // Every ExamRecord for the account is removed through an always-true predicate. GetAll
            // throws here if ExamRecord has no backend.
            if (GetAll<ExamRecord>().Any())
            {
                Expression<Func<ExamRecord, bool>> func;
                func = (x) => true;
                Delete(func);
            }
            // The user-data storage is initialized last, after the ExamRecord cleanup.
            _userDataStorage.Initialize(AccountId);
        }

        /// <summary>
        /// Sums file sizes recursively, threading totalFileSize through as a running total. Each
        /// call returns the total including what was passed in, so the caller assigns the result
        /// rather than adding it. For example, starting at 0, a child folder holding 100 bytes
        /// returns 100, and the parent's own 50 bytes bring it to 150. Every file found is appended
        /// to storage.FileInfos.
        /// </summary>
        long GetFolderSize(string path, StorageBase storage, long totalFileSize = 0)
        {
            try
            {
                // A missing path counts as 0 bytes. A file path also returns 0, because
                // Directory.Exists is false for it.
                if (!Directory.Exists(path))
                {
                    return 0;
                }
                string[] numberOfFiles = Directory.GetFiles(path);
                string[] childrenFolderPath = Directory.GetDirectories(path);
                foreach (var childFolderPath in childrenFolderPath)
                {
                    totalFileSize = GetFolderSize(childFolderPath, storage, totalFileSize);
                }
                foreach (var file in numberOfFiles)
                {
                    FileInfo fileinfo = new FileInfo(file);
                    totalFileSize += fileinfo.Length;
                    storage.FileInfos.Add(fileinfo);
                }

                return totalFileSize;
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Exception happened{ex}");
                // Any I/O failure is logged and counted as 0 bytes.
                return 0;
            }
        }
        #endregion

        /// <summary>
        /// Only the database storage is disposed; the file and user-data storages are left as they
        /// are.
        /// </summary>
        public void ClearCache()
        {
            _dbStorage.Dispose();
        }

        /// <summary>
        /// Runs on a thread-pool task. It returns false if any exception was raised, and true
        /// otherwise, even when nothing was deleted.
        /// </summary>
        public async System.Threading.Tasks.Task<bool> AutoClearVCloudFolder(long upperBound, long lowerBound)
        {
            return await System.Threading.Tasks.Task.Run<bool>(() =>
            {
                try
                {
                    // The map's values contain repeated instances. Two extra storages are created
                    // fresh on each call and added to the list.
                    var storageList = _fileStorages.Values.ToList();
                    storageList.Add(new DisplayCacheStorage());
                    storageList.Add(new UnManagementStorage());
                    var temporaryStorageList = new List<StorageBase>();
                    foreach (var storage in storageList)
                    {
                        // Storages with explicit folder lists are always kept. Others are kept
                        // only if their root neither equals, contains nor is contained in a kept
                        // root, so that nested folders are not counted twice. For example, with
                        // /a/b kept, /a is skipped. Plain substring matching is used, and the
                        // first storage listed wins.
                        if (storage.UnManagementFolderList.Count > 0)
                        {
                            temporaryStorageList.Add(storage);
                        }
                        else if (!temporaryStorageList.Any(x => x.GetRootPath == storage.GetRootPath || x.GetRootPath.Contains(storage.GetRootPath) || storage.GetRootPath.Contains(x.GetRootPath)))
                        {
                            temporaryStorageList.Add(storage);
                        }
                    }
                    long currentTotalSize = 0;
                    foreach (var storage in temporaryStorageList)
                    {
                        // For storages with explicit folders, each listed folder's size is added
                        // to the total and the storage's root path is not measured.
                        if (storage.UnManagementFolderList.Count > 0)
                        {
                            foreach (var folder in storage.UnManagementFolderList)
                            {
                                long currentSize = GetFolderSize(folder, storage);
                                storage.CurrentFolderSize = currentSize;
                                currentTotalSize += currentSize;
                            }
                            continue;
                        }
                        // Storages with an empty root path are not measured and add nothing to the
                        // total.
                        if (!string.IsNullOrEmpty(storage.GetRootPath))
                        {
                            long currentSize = GetFolderSize(storage.GetRootPath, storage);
                            storage.CurrentFolderSize = currentSize;
                            currentTotalSize += currentSize;
                        }
                    }
                    // Clearing starts only at the upper bound and goes from the largest storage
                    // down. For example, with upper 1000, lower 600 and a total of 1200, the
                    // biggest storage is asked to clear first.
                    if (currentTotalSize >= upperBound)
                    {
                        foreach (var storage in temporaryStorageList.OrderByDescending(q => q.CurrentFolderSize))
                        {
                            if (storage.CanDoAutoClear())
                            {
                                var oldStorageSize = storage.CurrentFolderSize;
                                // True means this storage brought the total down far enough, so
                                // the loop stops. On false, the bytes freed are taken as the drop
                                // in that storage's CurrentFolderSize during the call: from 500
                                // down to 200 frees 300, giving 1200 - 300 = 900 before the next
                                // storage is tried.
                                if (storage.ClearFileFromRoot(currentTotalSize, lowerBound))
                                {
                                    // GetFolderSize appends to FileInfos on each run, so the list
                                    // and the size are reset before the next call.
                                    storage.CurrentFolderSize = 0;
                                    storage.FileInfos.Clear();
                                    break;
                                }
                                else
                                {
                                    currentTotalSize -= oldStorageSize - storage.CurrentFolderSize;
                                    storage.CurrentFolderSize = 0;
                                    storage.FileInfos.Clear();
                                }

                            }
                        }
                    }
                    return true;
                }
                catch (Exception ex)
                {
                    Logger.WriteLineError($"Error happened {ex}");
                    return false;
                }
            });
        }
    }
}
