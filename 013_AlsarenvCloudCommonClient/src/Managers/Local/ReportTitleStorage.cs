#region 命名空间
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.DiagnosisTerm.Data;
#endregion


namespace Alsaren.vCloud.Common.Client.Managers.Local
{
    /// <summary>
    /// 報告標題Storage
    /// </summary>
    internal class ReportTitleStorage : StorageBase
    {
        #region Constants
        private string _reportProfilesPath;
        /// <summary>
        /// Each stored line is the organization name, this character and the title. A line splits at
        /// its first one on reading, so the title may contain it and the organization name may not.
        /// </summary>
        private const char Split = '&';
        private IPlatformManager _platformManager;
        #endregion
        #region Properties
        protected override bool IsOnCloudStorage => false;

        public override string GetRootPath => string.Empty;
        #endregion

        public ReportTitleStorage()
        {
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
        }

        #region Methods

        protected override void OnInitialize()
        {
            // The path depends on the account folder, so it is only valid after Initialize has run
            // for an account.
            _reportProfilesPath = Path.Combine(_platformManager.AccountIdFolder, "ReportProfiles.conf");
        }

        /// <summary>
        /// Stores the specified model
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="model">The model.</param>
        public override void Store<T>(T model)
        {
            // Models of any other type are silently ignored and leave the file untouched.
            if (model is ReportTitles titles)
            {
                var sb = new StringBuilder();
                foreach (ReportTitle title in titles.Titles)
                {
                    sb.AppendLine($"{title.OrganizationName}{Split}{title.Title}");
                }

                var content = sb.ToString();
                var utf8Encoding = new UTF8Encoding();
                var bt = utf8Encoding.GetBytes(content);
                // FileMode.Create truncates any existing file, so every store replaces the whole
                // title list rather than appending to it.
                using (var fs = new FileStream(_reportProfilesPath, FileMode.Create, FileAccess.Write))
                {
                    fs.Write(bt, 0, bt.Length);
                }
            }
        }

        /// <summary>
        /// Deletes object with the specified id.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="id">The identifier.</param>
        public override void Delete<T>(string id)
        {
        }

        /// <summary>
        /// Deletes the specified model
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="model">The model.</param>
        public override void Delete<T>(T model)
        {
        }

        /// <summary>
        /// Gets object by the specified key.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="key">The key.</param>
        /// <returns>
        /// model
        /// </returns>
        public override T Get<T>(string key)
        {
            if(File.Exists(_reportProfilesPath))
            {
                List<ReportTitle> titles = new List<ReportTitle>();
                using (var sr = new StreamReader(_reportProfilesPath))
                {
                    string line = sr.ReadLine();
                    // Reading stops at the first empty line, so any titles written after a blank
                    // line are never loaded.
                    while (!string.IsNullOrEmpty(line))
                    {
                        var datas = line.Split(new[] { Split }, 2);
                        // A line splits at its first '&' only, so "OrgA&Title&Extra" gives "OrgA"
                        // and "Title&Extra"; a line without '&' is skipped.
                        if(datas.Length == 2)
                        {
                            titles.Add(new ReportTitle { OrganizationName = datas[0], Title = datas[1]});
                        }
                        line = sr.ReadLine();
                    }

                    // The key only becomes the Id of the result and does not choose which file is
                    // read.
                    object model = new ReportTitles { Id = key, Titles = titles};

                    return model as T;
                }
            }
            else
            {
                return default(T);
            }
        }

        /// <summary>
        /// Gets all.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns>
        /// models
        /// </returns>
        public override IEnumerable<T> GetAll<T>()
        {
            return null;
        }

        #endregion
    }
}
