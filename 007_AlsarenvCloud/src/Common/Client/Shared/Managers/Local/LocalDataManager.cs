/*
 * Routes local persistence of client models to a shared database storage, a per-type file storage,
 * or both, depending on whether a model implements ILocalDbStorage, IFileStorage or both. The
 * constructor creates the vCloud folder, builds a registry from model types to file storage
 * objects, and loads the last-login profile. LoadDataBeforeShowMainPage later picks the account's
 * data folder and initializes every storage for that account. Store, Delete, Get and their batch
 * forms check the interfaces on each call and send the work to one or both backends. For dual
 * types, the Get-style reads take the database record and then hand it to the file storage.
 */
using System;
using System.IO;
using System.Reflection;
using System.Linq;
using System.Collections.Generic;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Community;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Parameter;
using Alsaren.IUS.Common.Client;
using Alsaren.IUS.Common.Exceptions;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Report;
using System.Linq.Expressions;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Term;
using Alsaren.vCloud.Report.Shared.Models;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.RemoteConsultation;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Carotid;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Teaching;
using Alsaren.IUS.Common.Interfaces;
using Result = Alsaren.vCloud.Report.Shared.Models.Result;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.PSX;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Preset;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Training;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.AfterSales;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Local
{
    /// <summary>
    /// Until Initialize runs, the storages have only been constructed and only the login profile
    /// has been read.
    /// </summary>
    public class LocalDataManager : ClientManager, ILocalDataManager
    {
        /// <summary>
        /// Keyed by the exact model type, so a lookup never matches a base class or interface of a
        /// registered type. One storage instance is the value for many keys, which is why
        /// Initialize de-duplicates the values.
        /// </summary>
        private readonly Dictionary<Type, StorageBase> _fileStorages;
        /// <summary>
        /// Single database backend for every ILocalDbStorage model, whatever its type; it needs no
        /// entry in the registry.
        /// </summary>
        private readonly DbStorage _dbStorage;

        /// <summary>
        /// Null while no profile is loaded or after disposal; Initialize does nothing when this is
        /// null or blank.
        /// </summary>
        public string AccountId
        {
            get
            {
                return ProfileOfLastLogin?.AccountId;
            }
        }
        public AccountProfileConfig AccountProfileConfig { get; private set; }
        /// <summary>
        /// Walks the config down to the last-login profile, giving null if any link in that chain
        /// is missing.
        /// </summary>
        public AccountProfile ProfileOfLastLogin
        {
            get
            {
                return AccountProfileConfig?.AccountProfileItem?.ProfileOfLastLogin;
            }
        }
        private readonly IPlatformManager _platformManager;
        /// <summary>
        /// Creates the vCloud folder when it is missing, builds the storages and their type
        /// registry, then loads the login profile. The registry is filled before that load because
        /// Get may look the type up in it.
        /// </summary>
        public LocalDataManager()
        {
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            var vCloudDirectory = new DirectoryInfo(_platformManager.VCloudFolder);
            if (vCloudDirectory.Exists == false)
            {
                vCloudDirectory.Create();
                // Refresh updates the cached Exists state of the DirectoryInfo after Create.
                vCloudDirectory.Refresh();
            }
            _dbStorage = new DbStorage();

            // 将促所有需要参与本地化操作的model类型注册到下边的字典中
            var chatStorage = new ChatStorage();
            var examRecordStorage = new ExamRecordStorage();
            var reportStorage = new ReportStorage();
            var termTemplateStroage = new TermTemplateStorage();
            var accountStroage = new AccountStorage();
            var settingStroage = new SettingStorage();
            var terminalImageStroage = new TerminalImageStorage();
            var courseStroage = new CourseStorage();
            var reportTitlesStorage = new ReportTitleStorage();
            var videoStroage = new VideoStorage();
            var versionStorage = new VersionStorage();
            var reportTemplateStroage = new ReportTemplateStorage();
            var carotid3DStroage = new Carotid3DStorage();
            var teachingStroage = new TeachingStorage();
            var consultationRecordStorage = new ConsultationRecordStorage();
            // Types mapped to the same variable share one instance; for example, ExamData and
            // LocalExamImage both go through one ExamRecordStorage. A file-backed type missing
            // here makes Store, StoreMany, Delete of a model and DeleteAll throw
            // NotSupportedException. Get, GetAll and GetMany also throw for it unless the type is
            // also database-backed. The id, expression and many-id deletes skip its files without
            // error.
            _fileStorages = new Dictionary<Type, StorageBase>
            {
                {typeof(LocalMessage), chatStorage},

                {typeof(ExamData), examRecordStorage},
                {typeof(DownloadedExamDataInfo), examRecordStorage},
                {typeof(ObGraphImage), examRecordStorage},
                {typeof(WorkSheetImage), examRecordStorage},
                {typeof(LocalExamImage), examRecordStorage},
                {typeof(AIDiagnosisImage), examRecordStorage},


                {typeof(Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Report.ReportInfo), reportStorage},
                {typeof(Alsaren.vCloud.Report.Shared.Models.ReportInfo), reportStorage},
                {typeof(UploadInfo), reportStorage},
                {typeof(ReportTitleInfo), reportStorage},
                {typeof(TemplateStorageInfo), termTemplateStroage},
                {typeof(RemoteImage), reportStorage},

                {typeof(AccountProfileConfig), accountStroage},
                {typeof(SectionParameters), settingStroage},
                {typeof(ImageDownloadData), chatStorage},
                {typeof(AudioDownloadData), chatStorage},
                {typeof(UserPickedImage), chatStorage},
                {typeof(ImageData), accountStroage},
                {typeof(LocalChatTable), chatStorage},
                {typeof(TerminalImageData), terminalImageStroage},
                {typeof(CourseImageData), courseStroage},
                {typeof(UserRecordAudio), chatStorage},
                {typeof(CourseExtensions), courseStroage},
                {typeof(ReportTitles), reportTitlesStorage},
                {typeof(VideoPostorData), videoStroage},
                {typeof(VersionInfo), versionStorage},
                {typeof(ReportTemplateDocument), reportTemplateStroage },
                {typeof(Carotid3DFile), carotid3DStroage },
                {typeof(Carotid3DTokensInfo), carotid3DStroage },
                {typeof(TeachingImageData), teachingStroage },
                {typeof(TeachingImagePreviewData), teachingStroage },
                {typeof(ConsultationRecordImage), consultationRecordStorage },
                {typeof(ConsultationRecordVideo), consultationRecordStorage},
                {typeof(ConsultationReportInfo), consultationRecordStorage},
                {typeof(ConsultationReportUploadInfo), consultationRecordStorage},

            };
            
            Logger.WriteLineInfo("LocalDataManager _fileStorages");

            // The profile is read with the file name as its id before any storage's Initialize has
            // run, since Initialize only happens in LoadDataBeforeShowMainPage.
            AccountProfileConfig = Get<AccountProfileConfig>("LoginProfile.prof");

            Logger.WriteLineInfo("LocalDataManager AccountProfileConfig");
        }

        /// <summary>
        /// Call this once a login profile exists; without one, Initialize returns without preparing
        /// any storage.
        /// </summary>
        public void LoadDataBeforeShowMainPage()
        {
            Logger.WriteLineInfo("Begin LocalDataManager OnLogin ");
            Initialize();
            Logger.WriteLineInfo("End LocalDataManager OnLogin ");
        }

        protected override void OnDisposeManagedResource()
        {
            // After this, AccountId and ProfileOfLastLogin return null.
            this.AccountProfileConfig = null;
        }

        /// <summary>
        /// Passes the query and its arguments straight to the database storage; unlike Get, no file
        /// storage fills in the results.
        /// </summary>
        public List<T> Query<T>(string query, params object[] args) where T : class, ILocalDbStorage
        {
            return _dbStorage.Query<T>(query, args);
        }

        /// <summary>
        /// Returns whatever count the database storage reports; file storages are not touched.
        /// </summary>
        public int Execute(string query, params object[] args)
        {
            return _dbStorage.Execute(query, args);
        }

        /// <summary>
        /// Stores the model to local.
        /// db/file
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="model"></param>
        public void Store<T>(T model) where T : class, IStorage
        {
            // Uses the runtime type, so a model passed as a base type still finds its registered
            // storage.
            var type = model.GetType();
            if (model is IFileStorage)


            {
                // An unregistered file type throws here before the database write, so nothing at
                // all is stored for it.
                if (_fileStorages.ContainsKey(type))
                {
                    _fileStorages[type].Store(model);
                }
                else
                {
                    throw new NotSupportedException("Store single storage item failed: Not support storage type.");
                }
            }
            // This is not an else branch: a model of both kinds is written to its file storage
            // first and then to the database.
            if (model is ILocalDbStorage)
            {
                _dbStorage.Store(model);
            }

        }
        public void StoreMany<T>(IList<T> models) where T : class, IStorage
        {
            // Unlike Store, this uses the declared element type T. The list must therefore be
            // typed as the registered model type for the interface checks and the registry lookup
            // to match.
            var type = typeof(T);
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

        public void Delete<T>(T model) where T : class, IStorage
        {
            // Same order and failure rule as Store: files first, throwing for an unregistered type
            // before the database row is removed.
            var type = model.GetType();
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
            if (model is ILocalDbStorage dbModel)
            {
                _dbStorage.Delete(dbModel);
            }
        }
        /// <summary>
        /// Here the database row goes first, and an unregistered file type is skipped without
        /// error.
        /// </summary>
        public void Delete<T>(string id) where T : class, IStorage
        {
            var type = typeof(T);
            if (typeof(ILocalDbStorage).IsAssignableFrom(type))
            {
                _dbStorage.Delete<T>(id);
            }
            if (typeof(IFileStorage).IsAssignableFrom(type))
            {
                if (_fileStorages.ContainsKey(type))
                {
                    // ExamData ids are removed through DeleteExamDatas instead of the generic
                    // Delete. This path runs only when the registered storage is an
                    // ExamRecordStorage; otherwise no files are deleted.
                    if (type == typeof(ExamData))
                    {
                        if (_fileStorages[type] is ExamRecordStorage examRecordStorage)
                        {
                            examRecordStorage.DeleteExamDatas(id);
                        }
                    }
                    else
                    {
                        _fileStorages[type].Delete<T>(id);
                    }
                }
            }
        }
        /// <summary>
        /// The same expression is handed to both backends, the database first.
        /// </summary>
        public void Delete<T>(Expression<Func<T, bool>> func) where T : class, IStorage
        {
            var type = typeof(T);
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
        /// Same order as the id form: database first, then the registered file storage if there is
        /// one, with no error for an unregistered type.
        /// </summary>
        public void DeleteMany<T>(IList<string> ids) where T : class, IStorage
        {
            var type = typeof(T);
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
        /// Deletes one at a time through Delete, so each item is dispatched by its runtime type. An
        /// unsupported item throws after the earlier items have already been deleted.
        /// </summary>
        public void DeleteMany<T>(IEnumerable<T> models)
            where T : class, IStorage
        {
            foreach (var model in models)
            {
                Delete(model);
            }
        }
        public void DeleteAll<T>() where T : class, IStorage
        {
            var type = typeof(T);
            // A type that is both file and database backed has its files and its database rows
            // removed.
            if (typeof(IFileStorage).IsAssignableFrom(type))
            {
                if (_fileStorages.ContainsKey(type))
                {
                    _fileStorages[type].DeleteAll<T>();
                }
                else
                {
                    // Thrown before the database rows are touched, so an unregistered file type
                    // keeps all its rows.
                    throw new NotSupportedException("Delete single storage item failed: Not support storage type.");
                }
            }
            if (typeof(ILocalDbStorage).IsAssignableFrom(type))
            {
                _dbStorage.DeleteAll<T>();
            }
        }
        /// <summary>
        /// For a dual type, the database lookup supplies the record and the file storage's
        /// Get&lt;T&gt;(t) returns the completed object. Without a registered file storage, the
        /// bare database record is returned.
        /// </summary>
        public T Get<T>(string id) where T : class, IStorage
        {
            var type = typeof(T);
            if (typeof(IFileStorage).IsAssignableFrom(type) && typeof(ILocalDbStorage).IsAssignableFrom(type))
            {
                var t = _dbStorage.Get<T>(id);
               
                if (_fileStorages.ContainsKey(type))
                {
                    t = _fileStorages[type].Get<T>(t);
                }
                return t;
            }
            else if (typeof(ILocalDbStorage).IsAssignableFrom(type))
            {
                return _dbStorage.Get<T>(id);
            }
            else if (typeof(IFileStorage).IsAssignableFrom(type) && _fileStorages.ContainsKey(type))
            {
                return _fileStorages[type].Get<T>(id);
            }
            // Reached for a type that is neither kind, or one that is file-only and unregistered.
            throw new NotSupportedException("Get single storage item failed: Not support storage type.");
        }
        /// <summary>
        /// 从本地获取所有的数据
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public IEnumerable<T> GetAll<T>() where T : class, IStorage
        {
            var type = typeof(T);
            // For dual types, the items are read from the database and each is handed to the file
            // storage's Get. Its return value is discarded, so callers receive the database
            // objects themselves.
            if (typeof(IFileStorage).IsAssignableFrom(type) && typeof(ILocalDbStorage).IsAssignableFrom(type))
            {
                // ToList fixes the items, so the loop and the returned list hold the same
                // instances.
                var result = _dbStorage.GetAll<T>().ToList();
                if (_fileStorages.ContainsKey(type))
                {
                    foreach (var storage in result)
                    {
                        _fileStorages[type].Get(storage);
                    }
                }
                return result;
            }
            else if (typeof(ILocalDbStorage).IsAssignableFrom(type))
            {
                return _dbStorage.GetAll<T>();
            }
            else if (typeof(IFileStorage).IsAssignableFrom(type) && _fileStorages.ContainsKey(type))
            {
                // File-only types are read entirely from their registered storage.
                return _fileStorages[type].GetAll<T>();
            }
            throw new NotSupportedException("Get all storage items failed: Not support storage type.");
        }
        public IEnumerable<T> GetMany<T>(Expression<Func<T, bool>> func) where T : class, IStorage
        {
            var type = typeof(T);
            // Same pattern as GetAll, with the expression applied in the database query; the file
            // storage only sees items the database already matched.
            if (typeof(IFileStorage).IsAssignableFrom(type) && typeof(ILocalDbStorage).IsAssignableFrom(type))
            {
                var result = _dbStorage.GetMany(func).ToList();
                if (_fileStorages.ContainsKey(type))
                {
                    foreach (var storage in result)
                    {
                        _fileStorages[type].Get(storage);
                    }
                }
                return result;
            }
            else if (typeof(ILocalDbStorage).IsAssignableFrom(type))
            {
                // Materialized here and in the file branch, so every branch returns a list rather
                // than a lazy sequence.
                return _dbStorage.GetMany(func).ToList();
            }
            else if (typeof(IFileStorage).IsAssignableFrom(type) && _fileStorages.ContainsKey(type))
            {
                return _fileStorages[type].GetMany(func).ToList();
            }
            throw new NotSupportedException("Get all storage items failed: Not support storage type.");
        }

        /// <summary>
        /// Prepares storage for the last-logged-in account. AccountProfileConfig itself must be
        /// non-null here, since only its item and the last-login profile are null-checked.
        /// </summary>
        private void Initialize()
        {
            var systemManager = AppManager.Instance.GetManager<ISystemManager>();
            var profileOfLastLogin = AccountProfileConfig.AccountProfileItem;
            if (profileOfLastLogin == null || profileOfLastLogin.ProfileOfLastLogin == null)
                return;

            if (string.IsNullOrWhiteSpace(AccountId))
            {
                Logger.WriteLineError("LocalDataManager Initialize AccountId Is null");
                return;
            }

            string dir;
            // An account listed in the StorageDisks parameter keeps its data under a
            // "Alsaren.VCloud" folder on that disk; any other account, or an empty list, uses the
            // app's vCloud folder. For example, disk "D" and account "42" give
            // D/Alsaren.VCloud/42.
            var storageDiskParametrer = systemManager.GetParameter<EnumStorageDiskParametrer>("StorageDisks");
            // A missing or empty parameter falls back to the vCloud folder.
            if (storageDiskParametrer != null && storageDiskParametrer.StorageDiskInfos.Any())
            {
                var storageDiskInfo =
                    storageDiskParametrer.StorageDiskInfos.FirstOrDefault(x => x.AccountId == AccountId);
                if (storageDiskInfo != null)
                {
                    dir = Path.Combine(storageDiskInfo.Disk, "Alsaren.VCloud", AccountId);
                }
                else
                {
                    dir = Path.Combine(_platformManager.VCloudFolder, AccountId);
                }
            }
            else
            {
                dir = Path.Combine(_platformManager.VCloudFolder, AccountId);
            }

            _platformManager.AccountIdFolder = dir;
            // CreateDirectory also creates any missing parent, such as the Alsaren.VCloud folder
            // on the chosen disk.
            if (!Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }

            // The database storage is initialized before the file storages, each with the same
            // account id.
            _dbStorage.Initialize(AccountId);
            // Values are de-duplicated by instance, so a storage mapped to many types is
            // initialized once; the chat storage, for example, serves six types.
            var distinctFileStorage = _fileStorages.Values.Distinct();
            foreach (var fileStorage in distinctFileStorage)
            {
                fileStorage.Initialize(AccountId);
            }

            // Every stored ExamRecord is removed each time this runs. The Any check skips the
            // delete when there are none, and the predicate m => true matches every record.
            if (GetAll<ExamRecord>().Any())
            {
                Expression<Func<ExamRecord, bool>> func = m => true;
                Delete<ExamRecord>(func);
            }
        }

        /// <summary>
        /// Disposes only the database storage; the file storages and the type registry are left as
        /// they are.
        /// </summary>
        public void ClearCache()
        {
            _dbStorage.Dispose();
        }
    }
}
