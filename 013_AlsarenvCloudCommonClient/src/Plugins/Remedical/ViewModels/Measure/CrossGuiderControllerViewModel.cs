/*
 * Holds the start, end and complete items, in that order, and keeps their selection exclusive.
 * When any item's IsSelected turns true, every item of a different runtime type is set to false.
 * Setting those items to false raises IsSelected again, but the handler only acts on true, so it
 * does not loop. Disposing unhooks and disposes each item, which in turn releases its DrawManager
 * subscriptions.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Alsaren.IUS.Common.Client.ViewModels;

namespace Alsaren.vCloud.Common.Client.Plugins.Remedical.ViewModels.Measure
{
    public class CrossGuiderControllerViewModel : ViewModel
    {
        public ObservableCollection<ControllerBaseItemViewModel> ControllerItems { get; }

        public CrossGuiderControllerViewModel()
        {
            ControllerItems = new ObservableCollection<ControllerBaseItemViewModel>();
            var startVM = CreateControllerItem<StartItemControllerViewModel>();
            var endVM = CreateControllerItem<EndItemControllerViewModel>();
            var completeVM = CreateControllerItem<CompleteItemControllerViewModel>();  
                      
            ControllerItems.Add(startVM);
            ControllerItems.Add(endVM);
            ControllerItems.Add(completeVM);
        }

        private T CreateControllerItem<T>() where T:ControllerBaseItemViewModel,new()
        {
            var viewModel = new T();
            viewModel.PropertyChanged += OnIsSelectedChanged;
            return viewModel;
        }

        private void OnIsSelectedChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(ControllerBaseItemViewModel.IsSelected))
            {
                var item = sender as ControllerBaseItemViewModel;
                if (item != null && item.IsSelected)
                {
                    // Comparing runtime types picks out the other items because each item type
                    // appears once in ControllerItems.
                    foreach (var controller in ControllerItems.Where(m => m.GetType() != sender.GetType()))
                    {
                        controller.IsSelected = false;
                    }
                }
            }
        }        

        protected override void DoDispose()
        {
            foreach (var item in ControllerItems)
            {
                item.PropertyChanged -= OnIsSelectedChanged;
                item.Dispose();
            }
            base.DoDispose();
        }
    }
}
