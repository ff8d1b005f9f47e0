/*
 * Saves report titles per account as a UTF-8 text file, one line per title in the form
 * organization&title, and reads them back into a ReportTitles object. The platform manager is
 * fetched when the storage is built, but the file path is only set in OnInitialize, which must run
 * before Store or Get. Only ReportTitles models are written; other types are ignored.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Managers.Local
{
    using System.Collections.Generic;
    using System.IO;
    using System.Text;
    using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
    using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;

    /// <summary>
    /// The report title storage.
    /// </summary>
    internal class ReportTitleStorage : StorageBase
    {
        /// <summary>
        /// The report profiles path.
        /// </summary>
        private string _reportProfilesPath;

        /// <summary>
        /// The split.
        /// </summary>
        private const char Split = '&';

        /// <summary>
        /// The platform manager.
        /// </summary>
        private IPlatformManager _platformManager;

        /// <summary>
        /// Initializes a new instance of the <see cref="ReportTitleStorage"/> class.
        /// </summary>
        public ReportTitleStorage()
        {
            // Fetched from AppManager at construction; OnInitialize later reads AccountIdFolder
            // from it.
            this._platformManager = AppManager.Instance.GetManager<IPlatformManager>();
        }

        /// <summary>
        /// On Initialize.
        /// </summary>
        protected override void OnInitialize()
        {
            this._reportProfilesPath = Path.Combine(_platformManager.AccountIdFolder, "ReportProfiles.conf");            
        }

        /// <summary>
        /// Store the data.
        /// </summary>
        /// <param name="model">The model.</param>
        public override void Store<T>(T model)
        {
            var titles = model as ReportTitles;
            if (titles != null)
            {
                var sb = new StringBuilder();
                foreach (var title in titles.Titles)
                {
                    // Example: organization Dept and title Q1 Report give the line Dept&Q1 Report.
                    // Every line holds the separator, so none is empty.
                    sb.AppendLine($"{title.OrganizationName}{Split}{title.Title}");
                }

                var bytes = new UTF8Encoding().GetBytes(sb.ToString());
                // FileMode.Create replaces the whole file, so the stored set is exactly the titles
                // passed in. An empty list leaves an empty file.
                using (var fs = new FileStream(this._reportProfilesPath, FileMode.Create, FileAccess.Write))
                {
                    fs.Write(bytes, 0, bytes.Length);
                }
            }
        }

        /// <summary>
        /// Delete the data.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <typeparam name="T">The generic parameter.</typeparam>
        public override void Delete<T>(string id)
        {
        }

        /// <summary>
        /// Delete the data.
        /// </summary>
        /// <param name="model">The model.</param>
        public override void Delete<T>(T model)
        {
        }

        /// <summary>
        /// Get the data.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns>Return the data.</returns>
        public override T Get<T>(string key)
        {
            if (File.Exists(this._reportProfilesPath))
            {
                var titles = new List<ReportTitle>();
                using (var reader = new StreamReader(this._reportProfilesPath))
                {
                    var line = reader.ReadLine();
                    // Reading stops at the end of the file or at the first empty line.
                    while (!string.IsNullOrEmpty(line))
                    {
                        // Splitting into at most two parts cuts only at the first separator:
                        // Dept&R&D Plan gives organization Dept and title R&D Plan. An ampersand
                        // in an organization name therefore moves the rest of the name into the
                        // title.
                        var splited = line.Split(new[] { Split }, 2);
                        // Lines without a separator are skipped.
                        if (splited.Length == 2)
                        {
                            titles.Add(new ReportTitle { OrganizationName = splited[0], Title = splited[1] });
                        }

                        line = reader.ReadLine();
                    }

                    // The key only becomes the Id; the same file is read whatever key is passed.
                    return new ReportTitles { Id = key, Titles = titles } as T;
                }
            }
            else
            {
                return default(T);
            }
        }

        /// <summary>
        /// Get all the data.
        /// </summary>
        /// <returns>Return the data.</returns>
        public override IEnumerable<T> GetAll<T>()
        {
            return null;
        }
    }
}
