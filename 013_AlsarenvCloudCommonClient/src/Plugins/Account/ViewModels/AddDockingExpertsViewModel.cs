/*
 * Backs a modal page for choosing experts and ordering them. LoadInitialData loads the saved
 * sorted list first, then every expert for a hospital, marking those already sorted as selected
 * and subscribing to their selection changes. Toggling an expert adds or removes its SortExpert
 * entry. Confirming moves the selected experts into the sorted list and removes them from the
 * detail list. Submit renumbers the sorted list, saves it, and raises SubmitSuccessEvent only when
 * the save succeeds.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.vCloudClient;
using Alsaren.vCloud.Common.Client.Plugins.Account.Interfaces;
using Alsaren.IUS.Common.Client.ViewModels;

namespace Alsaren.vCloud.Common.Client.Plugins.Account.ViewModels
{
    public class AddDockingExpertsViewModel: ModalPageViewModel,IAddDockingExpertsViewModel
    {
        private readonly IvCloudClientManager _vCloudClientManager;
        private readonly IUIManager _uiManager;
        public ObservableCollection<ExpertDetail> ExpertDetails { get; set; }
        public ObservableCollection<SortExpert> SortExperts { get; set; }

        public ButtonCommand ConfirmAddingCommand { get; }

        public EventHandler SubmitSuccessEvent { get; set; }
        /// <summary>
        /// Static, so it is shared by all instances; this class only clears it, when the page
        /// closes.
        /// </summary>
        public static bool IsActiving { get; set; } = false;

        public AddDockingExpertsViewModel()
        {
            _vCloudClientManager = AppManager.Instance.GetManager<IvCloudClientManager>();
            _uiManager = AppManager.Instance.GetManager<IUIManager>();
            ExpertDetails = new ObservableCollection<ExpertDetail>();
            SortExperts = new ObservableCollection<SortExpert>();
            ConfirmAddingCommand = new ButtonCommand(OnConfirmAdding);
        }

        protected override void OnExecuteClose(object o)
        {
            base.OnExecuteClose(o);
        }

        protected override async void OnExecuteSubmitCommand(object o)
        {
            // Sort values are rewritten from list position before saving, so gaps left by removed
            // experts do not reach the server.
            var result = await _vCloudClientManager.Account.SetSortedExpertsAsync( UpdateSortValue(SortExperts.ToList()));
            if (result)
            {
               SubmitSuccessEvent?.Invoke(this, EventArgs.Empty);
               base.OnExecuteSubmitCommand(o);
            }
            else
            {
                 _uiManager.ShowHintMessage("SubmitFail");
            }
        }

        /// <summary>
        /// Numbers items by their current position, for example sorts 0, 2, 5 become 0, 1, 2. The
        /// SortExpert objects are changed in place, so the bound collection shows the new values
        /// too.
        /// </summary>
        private List<SortExpert> UpdateSortValue(List<SortExpert> sortExperts)
        {
            var sortValue = 0;
            foreach (var sortExpert in sortExperts)
            {
                sortExpert.Sort= sortValue;
                sortValue++;
            }
            return sortExperts.ToList();
        }

        private void OnConfirmAdding(object obj)
        {
            // The ToList snapshot is required because removing from ExpertDetails while
            // enumerating a live Where over it would throw.
            var addFhirExperts= ExpertDetails.Where(f=>f.IsSelect).ToList();
            foreach (var item in addFhirExperts)
            {
                // Experts already in the sorted list are skipped; new ones are appended with Sort
                // equal to the current count, so they go last.
                if (SortExperts.All(x => x.UserId != item.Id))
                    SortExperts.Add(new SortExpert(){ UserId=item.Id,HospitalId=item.HospitalId ,Sort =SortExperts.Count,ShowName=item.Name });
            }

            foreach (var item in addFhirExperts)
            {
                ExpertDetails.Remove(item);
            }
        }

        /// <summary>
        /// The sorted list must load before the experts, because the IsSelect marking below looks
        /// experts up in it. A null sorted result keeps whatever entries were already there, and a
        /// null expert result is treated as empty.
        /// </summary>
        public async Task LoadInitialData(string hospitalId)
        {
            var sortExperts = await _vCloudClientManager.Account.FindSortedExpertsAsync();
            if (sortExperts != null)
            {
                SortExperts.Clear();
                foreach (var item in sortExperts)
                {
                    SortExperts.Add(item);
                }
            }

            var fhirExperts =await _vCloudClientManager.Account.FindAllExpertsAsync(hospitalId);
            if (ExpertDetails != null)
            {
                ExpertDetails.Clear();
                fhirExperts ??=new List<ExpertDetail>();
                foreach (var item in fhirExperts)
                {
                    if (SortExperts.FirstOrDefault(x => x.UserId == item.Id)!=null)
                    {
                        // The flag is set before the handler is attached below, so this view model
                        // does not add a second entry for an expert already in the sorted list.
                        item.IsSelect = true;
                    }
                    item.OnSelectionChanged += OnSelectionChanged;
                    ExpertDetails.Add(item);
                }
            }

            // The hint appears only when both lists ended up empty.
            if (ExpertDetails.Count==0&&SortExperts.Count==0)
            {
                AppManager.Instance.GetManager<IUIManager>().ShowHintMessage("NoHospitalAssignedContactFIS");
            }
        }

        protected override void OnClosedRequest()
        {
            IsActiving = false;
            base.OnClosedRequest();
        }

        /// <summary>
        /// e is the new selection state. Selecting appends at the end without a duplicate check;
        /// deselecting removes the first entry with the same user id, if there is one.
        /// </summary>
        private void OnSelectionChanged(object sender, bool e)
        {
            var exportDetail=sender as ExpertDetail;
            if (e)
            {
                SortExperts.Add(new SortExpert() { UserId = exportDetail.Id, HospitalId = exportDetail.HospitalId, Sort = SortExperts.Count,ShowName=exportDetail.Name});
            }
            else
            {
                var sortExpert=SortExperts.FirstOrDefault(x=>x.UserId==exportDetail.Id);
                if(sortExpert!=null)
                 SortExperts.Remove(sortExpert);
            }
        }
    }
}
