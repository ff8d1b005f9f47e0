/*
 * Keeps a probe's list of application view models in step with either a live probe snapshot or an
 * editable probe setting. Lists are matched by application Id into removals, additions and
 * in-place updates. Editing keeps two setting copies: a baseline and a working clone. Adding or
 * removing user-defined applications changes the clone, and Reset or UpdateAfterSettingSuccess
 * either throws the edits away or makes them the new baseline. Methods that touch the setting
 * copies rely on Update(ProbeSettingInfo) having run first.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.AfterSales;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.AfterSales.ViewModels
{
    public class ProbeViewModel : ApplicationItemViewModel
    {
        private ApplicationViewModel _selectedApplication;

        /// <summary>
        /// Baseline setting that edits are compared against and that Reset restores.
        /// </summary>
        private ProbeSettingInfo _oldProbeSettingInfo;
        /// <summary>
        /// Working clone that user-defined additions and removals change.
        /// </summary>
        private ProbeSettingInfo _newProbeSettingInfo;
        private bool _isSelected;
        /// <summary>
        /// The one user-defined application added since the last reset or save, or null when none
        /// is pending.
        /// </summary>
        private ApplicationViewModel _addedApplicationViewModel;
        public event EventHandler SelectedApplicationChanged;

        public ObservableCollection<ApplicationViewModel> Applications { get; }

        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                if (_isSelected == value)
                {
                    return;
                }

                _isSelected = value;
                OnPropertyChanged(() => IsSelected);
            }
        }

        public ApplicationViewModel SelectedApplication
        {
            get => _selectedApplication;
            set
            {
                if (_selectedApplication == value)
                {
                    return;
                }

                _selectedApplication = value;
                // Listeners hear only about a non-null selection, while the property notification
                // fires for every change, clearing included.
                if (_selectedApplication != null)
                {
                    SelectedApplicationChanged?.Invoke(this, EventArgs.Empty);
                }

                OnPropertyChanged(() => SelectedApplication);
            }
        }

        public ProbeViewModel(ProbeInfo probeInfo)
        {
            Name = probeInfo.Name;
            Applications = new ObservableCollection<ApplicationViewModel>();
            Update(probeInfo);
        }

        public ProbeViewModel(ProbeSettingInfo probeSettingInfo)
        {
            Name = probeSettingInfo.Name;
            Applications = new ObservableCollection<ApplicationViewModel>();
            Update(probeSettingInfo);
        }

        public void Update(ProbeInfo probeInfo)
        {
            try
            {
                var addedApplications =
                    probeInfo.ApplicationInfos
                        .Where(a => !Applications.Any(p => p.Id == a.Id))
                        .ToList();
                var removedApplications =
                    Applications
                        .Where(a => !probeInfo.ApplicationInfos.Any(p => p.Id == a.Id))
                        .ToList();
                // The infos left after the additions are taken out, which already have a view
                // model with the same Id.
                var updatedApplications =
                    probeInfo.ApplicationInfos.Except(addedApplications)
                        .ToList();

                Update(removedApplications, addedApplications, updatedApplications);
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(
                    $"Update ProbeViewModel with ProbeInfo error:{ex}");
            }
        }

        public void Update(ProbeSettingInfo probeSettingInfo)
        {
            try
            {
                // The caller's object becomes the baseline and edits go to a clone, so
                // GetModifiedSettingInfo can compare the two.
                _oldProbeSettingInfo = probeSettingInfo;
                _newProbeSettingInfo = probeSettingInfo.Clone();

                var addedApplications =
                    _newProbeSettingInfo.Applications
                        .Where(a => !Applications.Any(p => p.Id == a.Id))
                        .ToList();
                var removedApplications =
                    Applications
                        .Where(a => !_newProbeSettingInfo.Applications.Any(p => p.Id == a.Id))
                        .ToList();

                var updatedApplications = _newProbeSettingInfo.Applications.Except(addedApplications).ToList();
                Update(removedApplications, addedApplications, updatedApplications);
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(
                    $"Update ProbeViewModel with ProbeSettingInfo error:{ex}");
            }

        }

        private void Update(List<ApplicationViewModel> removedApplications,
            List<ApplicationSettingInfo> addedApplications,
            List<ApplicationSettingInfo> updatedApplications)
        {
            // Removals run before additions, and updates look up view models by Id afterwards,
            // taking the first match if Ids repeat.
            foreach (var removedApplication in removedApplications)
            {
                Applications.Remove(removedApplication);
            }

            foreach (var addedApplication in addedApplications)
            {
                Applications.Add(new ApplicationViewModel(addedApplication));
            }

            foreach (var updateApplication in updatedApplications)
            {
                var existedApplication = Applications.FirstOrDefault(a => a.Id == updateApplication.Id);
                existedApplication?.Update(updateApplication);
            }
        }

        public void Reset()
        {
            // Rebuilding from the baseline clones it again, so any user-defined application added
            // since then is dropped.
            _addedApplicationViewModel = null;
            Update(_oldProbeSettingInfo);
        }

        public void UpdateAfterSettingSuccess()
        {
            _addedApplicationViewModel = null;
            // The working copy becomes the new baseline, cloned so later edits don't change it.
            _oldProbeSettingInfo = _newProbeSettingInfo.Clone();

            foreach (var applicationViewModel in Applications)
            {
                applicationViewModel.UpdateAfterSettingSuccess();
            }
        }

        public bool CanAddUserDefinedApplication()
        {
            // Only one user-defined application can be pending until a save or reset.
            return _addedApplicationViewModel == null;
        }

        public void AddUserDefinedApplication(int maxUserDefinedApplicationNumber)
        {
            // For example, with User1 and User3 present and a maximum of 5, the new index is 2,
            // giving Id "User2".
            var index = GetNewIndex(maxUserDefinedApplicationNumber);
            var name = $"{TranslateHelper.Translate("UserdefinedApplication")}{index}";

            var userDefinedApplication = new ApplicationSettingInfo()
            {
                Id = $"User{index}",
                IsPreferred = false,
                IsUserDefined = true,
                Name = name
            };
            // The entry goes into the working setting and the visible list together, so
            // RemoveApplication can undo both.
            _newProbeSettingInfo.Applications.Add(userDefinedApplication);

            var applicationViewModel = new ApplicationViewModel(userDefinedApplication)
            {
                UserDefindeIndex = index
            };

            _addedApplicationViewModel = applicationViewModel;
            Applications.Add(applicationViewModel);
        }

        public bool IsNewAddedApplication(ApplicationViewModel applicationViewModel)
        {
            return applicationViewModel == _addedApplicationViewModel;
        }

        private int GetNewIndex(int maxUserDefinedApplicationNumber)
        {
            // This query is lazy, so each Contains call below scans Applications again.
            var existedIndexes = Applications.Where(a => a.IsUserDefined)
                .Select(a => GetUserDefinedApplicationIndex(a.Id));
            for (var i = 1; i <= maxUserDefinedApplicationNumber; i++)
            {
                if (!existedIndexes.Contains(i))
                {
                    return i;
                }
            }

            // If every index up to the maximum is taken, this falls back to 1.
            return 1;
        }

        /// <summary>
        /// Reads the index from the end of an Id: "User12" parses its last two characters as 12.
        /// For "User7", "r7" fails, so the last character gives 7. If neither parse works, TryParse
        /// leaves index at 0 and 0 is returned.
        /// </summary>
        private int GetUserDefinedApplicationIndex(string id)
        {
            var idString = id.Substring(id.Length - 2, 2);
            var index = 1;
            if (int.TryParse(idString, out index))
            {
                return index;
            }

            idString = id.Substring(id.Length - 1, 1);
            if (int.TryParse(idString, out index))
            {
                return index;
            }

            return index;
        }

        public void RemoveApplication(ApplicationViewModel application)
        {
            if (application == null)
            {
                return;
            }

            // Removing the pending application lets another be added.
            if (application == _addedApplicationViewModel)
            {
                _addedApplicationViewModel = null;
            }

            Applications.Remove(application);
            _newProbeSettingInfo.Applications.Remove(application.GetApplicationSettingInfo());
        }

        public ProbeSettingInfo GetModifiedSettingInfo()
        {
            // The comparison itself is done by ProbeSettingInfo, using the baseline as the
            // reference.
            return _newProbeSettingInfo.GetModifiedSettingInfo(_oldProbeSettingInfo);
        }

        public bool IsApplicationChanged()
        {
            // Only the number of applications in the two copies is compared, not their contents.
            return _newProbeSettingInfo.Applications.Count != _oldProbeSettingInfo.Applications.Count;
        }

        public IEnumerable<ApplicationSettingInfo> GetUserDefinedApplicationSettingInfos()
        {
            return _newProbeSettingInfo.Applications.Where(a => a.IsUserDefined);
        }
    }
}
