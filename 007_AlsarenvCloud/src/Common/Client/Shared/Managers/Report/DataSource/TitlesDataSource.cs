/*
 * Keeps the list of report titles. The constructor loads stored titles from the local data
 * manager, appends the current organization name if it is missing, and selects that name. Callers
 * may then remove entries with Delete and write the whole current list back as a ReportTitleInfo
 * with Save. Nothing is persisted until Save runs.
 */
using System;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Report;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Report.DataSource
{

    public class TitlesDataSource : ReportDataSource
    {
        private readonly ILocalDataManager _localDataManager;
        private readonly string _currentOrganizationName;

        public TitlesDataSource(ILocalDataManager localDataManager, string currentOrganizationName)
        {
            _localDataManager = localDataManager;
            _currentOrganizationName = currentOrganizationName;
            OnInitialize();
        }

        private void OnInitialize()
        {
            var titlesInfo = _localDataManager.Get<ReportTitleInfo>(string.Empty);
            // If nothing is stored, or Titles is null, Sources stays empty, and the organization
            // name added next becomes its only entry.
            if (titlesInfo?.Titles != null)
            {
                foreach (var title in titlesInfo.Titles)
                {
                    Sources.Add(title);
                }
            }

            // Makes sure the selected organization name is in Sources, without adding a second
            // copy when it was already stored.
            if (!Sources.Contains(_currentOrganizationName))
            {
                Sources.Add(_currentOrganizationName);
            }

            SelectedSource = _currentOrganizationName;
        }

        public void Save()
        {
            var titlesInfo = new ReportTitleInfo(Sources);
            _localDataManager.Store(titlesInfo);
        }

        public void Delete(string title)
        {
            // Only the in-memory list changes, and removing a missing title does nothing.
            // SelectedSource is left as it is.
            if (Sources.Contains(title))
            {
                Sources.Remove(title);
            }
        }
    }

}
