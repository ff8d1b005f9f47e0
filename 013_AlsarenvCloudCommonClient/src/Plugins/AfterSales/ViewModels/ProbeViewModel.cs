/*
 * Keeps one probe's list of application view models in step with probe data and tracks unsaved
 * edits to its application settings. Both constructors feed the matching Update overload, which
 * sorts incoming application records by Id into removed, added and updated sets and applies them
 * to Applications. The settings path keeps two copies: a baseline and a working clone that user
 * edits go into. Reset rebuilds from the baseline, UpdateAfterSettingSuccess makes the working
 * copy the new baseline, and GetModifiedSettingInfo compares the two. At most one user-defined
 * application can be pending at a time.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Alsaren.vCloud.Common.Client.Plugins.AfterSales.ViewModels
{
    public class ProbeViewModel : ApplicationItemViewModel
    {
        ApplicationViewModel _selectedApplication;
        /// <summary>
        /// Baseline settings; Reset and GetModifiedSettingInfo compare against it, and only the
        /// ProbeSettingInfo overload of Update sets it.
        /// </summary>
        Managers.Interfaces.Data.AfterSales.ProbeSettingInfo _oldProbeSettingInfo;
        /// <summary>
        /// Working clone that additions and removals are written into.
        /// </summary>
        Managers.Interfaces.Data.AfterSales.ProbeSettingInfo _newProbeSettingInfo;
        bool _isSelected;
        /// <summary>
        /// The single user-defined application added since the last Reset or successful save; while
        /// it is non-null, CanAddUserDefinedApplication returns false.
        /// </summary>
        ApplicationViewModel _addedApplicationViewModel;

        public event EventHandler SelectedApplicationChanged;

        public global::System.Collections.ObjectModel.ObservableCollection<ApplicationViewModel> Applications { get; }

        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                if (_isSelected != value)
                {
                    _isSelected = value;
                    OnPropertyChanged(() => IsSelected);
                }
            }
        }

        #region Selected
        public ApplicationViewModel SelectedApplication
        {
            get { return _selectedApplication; }
            set
            {
                if (_selectedApplication != value)
                {
                    _selectedApplication = value;
                    if (_selectedApplication != null)
                    {
                        // The event fires only for a non-null selection, but PropertyChanged below
                        // also fires when the selection is cleared.
                        SelectedApplicationChanged?.Invoke(this, EventArgs.Empty);
                    }
                    OnPropertyChanged(() => SelectedApplication);
                }
            }
        }
        #endregion

        public ProbeViewModel(Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales.ProbeInfo probeInfo)
        {
            Name = probeInfo.Name;
            Applications = new global::System.Collections.ObjectModel.ObservableCollection<ApplicationViewModel>();

            Update(probeInfo);
        }

        public ProbeViewModel(Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales.ProbeSettingInfo probeSettingInfo)
        {
            Name = probeSettingInfo.Name;
            Applications = new global::System.Collections.ObjectModel.ObservableCollection<ApplicationViewModel>();

            Update(probeSettingInfo);
        }

        #region Update
        public void Update(Managers.Interfaces.Data.AfterSales.ProbeInfo probeInfo)
        {
            try
            {
                // Matching is by Id: added means the incoming Id has no view model, deleted means
                // the view model's Id is absent from the input, and updated means every remaining
                // incoming record.
                var addedInfos = probeInfo.ApplicationInfos.Where(a => !Applications.Any(p => p.Id == a.Id)).ToList();
                var deletedInfos = Applications.Where(a => !probeInfo.ApplicationInfos.Any(p => p.Id == a.Id)).ToList();
                var updatedInfos = probeInfo.ApplicationInfos.Except(addedInfos).ToList();

                Update(deletedInfos, addedInfos, updatedInfos);
            }
            catch (Exception ex)
            {
                // Failures are logged and swallowed, so a failed pass can leave Applications
                // partly reconciled.
                Alsaren.IUS.Common.Log.Logger.WriteLineError(String.Format("Update ProbeViewModel with ProbeInfo error:{0}", ex));
            }
        }

        public void Update(Managers.Interfaces.Data.AfterSales.ProbeSettingInfo probeSettingInfo)
        {
            try
            {
                _oldProbeSettingInfo = probeSettingInfo;
                // Reconciling against the clone rather than the given object means later edits
                // never touch the baseline.
                _newProbeSettingInfo = probeSettingInfo.Clone();

                var addedInfos = _newProbeSettingInfo.Applications.Where(a => !Applications.Any(p => p.Id == a.Id)).ToList();
                var deletedInfos = Applications.Where(a => !_newProbeSettingInfo.Applications.Any(p => p.Id == a.Id)).ToList();
                var updatedInfos = _newProbeSettingInfo.Applications.Except(addedInfos).ToList();

                Update(deletedInfos, addedInfos, updatedInfos);
            }
            catch (Exception ex)
            {
                Alsaren.IUS.Common.Log.Logger.WriteLineError(String.Format("Update ProbeViewModel with ProbeSettingInfo error:{0}", ex));
            }

        }

        /// <summary>
        /// Applies removals, then additions, then in-place updates. Updated records never include
        /// newly added ones, so each new record gets exactly one fresh view model; an Id with no
        /// matching view model is skipped by the null-conditional call.
        /// </summary>
        void Update(List<ApplicationViewModel> removedApplications, List<Managers.Interfaces.Data.AfterSales.ApplicationSettingInfo> addedApplications, List<Managers.Interfaces.Data.AfterSales.ApplicationSettingInfo> updatedApplications)
        {

            foreach (var item in removedApplications)
            {
                Applications.Remove(item);
            }

            foreach (var item in addedApplications)
            {
                Applications.Add(new ApplicationViewModel(item));
            }

            foreach (var updateApplication in updatedApplications)
            {
                Applications.FirstOrDefault(a => a.Id == updateApplication.Id)?.Update(updateApplication);
            }
        }
        #endregion

        public void Reset()
        {
            _addedApplicationViewModel = null;
            // Rebuilding from the baseline clones it again, which discards every edit in the
            // working copy.
            Update(_oldProbeSettingInfo);
        }

        public void UpdateAfterSettingSuccess()
        {
            _addedApplicationViewModel = null;
            // Cloning keeps the new baseline separate from the working copy that later edits
            // change.
            _oldProbeSettingInfo = _newProbeSettingInfo.Clone();
            foreach (var item in Applications)
            {
                item.UpdateAfterSettingSuccess();
            }
        }

        #region UserDefined
        public bool CanAddUserDefinedApplication()
        {
            return _addedApplicationViewModel == null;
        }

        public void AddUserDefinedApplication(int maxUserDefinedApplicationNumber)
        {
            // Picks the lowest free slot; the same number is used in both the Id and the display
            // name.
            var index = GetNewIndex(maxUserDefinedApplicationNumber);

            var name = string.Format("{0}{1}", Alsaren.IUS.Common.Utilities.TranslateHelper.Translate("UserdefinedApplication"), index);

            var applicationRecord = new Managers.Interfaces.Data.AfterSales.ApplicationSettingInfo()
            {
                Id = String.Format("User{0}", index),
                IsPreferred = false,
                IsUserDefined = true,
                Name = name,
            };

            _newProbeSettingInfo.Applications.Add(applicationRecord);
            // Registering the record in the working settings and in Applications keeps the two
            // lists aligned for RemoveApplication and GetUserDefinedApplicationSettingInfos.
            var viewmodel = new ApplicationViewModel(applicationRecord) { UserDefindeIndex = index };
            _addedApplicationViewModel = viewmodel;
            Applications.Add(viewmodel);
        }

        public bool IsNewAddedApplication(ApplicationViewModel applicationViewModel)
        {
            return applicationViewModel == _addedApplicationViewModel;
        }

        int GetNewIndex(int maxUserDefinedApplicationNumber)
        {
            // The query is deferred, so it is re-evaluated on each Contains check. Example:
            // existing indices 1 and 2 with a maximum of 5 give 3.
            var ids = Applications.Where(a => a.IsUserDefined).Select(a => GetUserDefinedApplicationIndex(a.Id));
            for (int i = 1; i <= maxUserDefinedApplicationNumber; i++)
            {
                if (!ids.Contains(i))
                {
                    return i;
                }
            }

            // When every slot up to the maximum is taken, 1 is returned even though it is already
            // in use.
            return 1;
        }

        int GetUserDefinedApplicationIndex(string id)
        {
            // Parses the last two characters and falls back to the last one, so "User12" gives 12
            // and "User3" ("r3" fails) gives 3. A non-digit last character leaves index at 0 from
            // TryParse.
            var indexString = id.Substring(id.Length - 2, 2);
            int index = 1;
            if (int.TryParse(indexString, out index))
            {
                return index;
            }
            else
            {
                int.TryParse(id.Substring(id.Length - 1, 1), out index);
                return index;
            }
        }

        #endregion

        public void RemoveApplication(ApplicationViewModel application)
        {
            if (application == null)
            {
                return;
            }

            // Clearing the pending marker lets another user-defined application be added.
            if (application == _addedApplicationViewModel)
            {
                _addedApplicationViewModel = null;
            }

            Applications.Remove(application);
            _newProbeSettingInfo.Applications.Remove(application.GetApplicationSettingInfo());
        }

        #region Setting
        public Managers.Interfaces.Data.AfterSales.ProbeSettingInfo GetModifiedSettingInfo()
        {
            return _newProbeSettingInfo.GetModifiedSettingInfo(_oldProbeSettingInfo);
        }

        public bool IsApplicationChanged()
        {
            // Only the number of applications is compared, so removing one and adding another in
            // the same session reports no change.
            return _newProbeSettingInfo.Applications.Count != _oldProbeSettingInfo.Applications.Count;
        }

        public IEnumerable<Managers.Interfaces.Data.AfterSales.ApplicationSettingInfo> GetUserDefinedApplicationSettingInfos()
        {
            return _newProbeSettingInfo.Applications.Where(a => a.IsUserDefined);
        }

        #endregion
    }
}
