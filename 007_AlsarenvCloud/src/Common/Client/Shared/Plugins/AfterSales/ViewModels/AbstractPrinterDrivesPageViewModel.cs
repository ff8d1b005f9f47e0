/*
 * Keeps an observable list of printer drives in step with the printer drive manager. The
 * constructor subscribes to PrinterDrivesChanged. Each change event removes entries matched by
 * Name and adds entries whose Name is not yet listed, routing every list edit through the main
 * dispatcher. LoadMore asks the manager for the next page and RefreshDataAsync asks it to refresh
 * by keyword; neither edits the list here, since results arrive through the event. Subclasses
 * react to selection through OnSelectedPrinterDriveChanged, and DoDispose removes the
 * subscription.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Alsaren.IUS.Common.Args;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales;


namespace Alsaren.vCloud.Common.Client.Plugins.AfterSales.ViewModels
{
    public abstract class AbstractPrinterDrivesPageViewModel : ModalPageViewModel
    {
        private readonly IPlatformManager _platformManager;
        private PrinterDrive _selectPrinterDrive;
        protected IUIManager UiManager { get; }
        protected IPrinterDriveManager PrinterDriveManager { get; }
        public ObservableCollection<PrinterDrive> PrinterDrives { get; }

        public PrinterDrive SelectPrinterDrive
        {
            get => _selectPrinterDrive;
            set
            {
                if (_selectPrinterDrive != value)
                {
                    _selectPrinterDrive = value;
                    // The subclass hook runs before PropertyChanged is raised, so state it derives
                    // from the new selection is already updated when bindings read it.
                    OnSelectedPrinterDriveChanged();
                    OnPropertyChanged(() => SelectPrinterDrive);
                }
            }
        }
        protected AbstractPrinterDrivesPageViewModel()
        {
            UiManager = AppManager.Instance.GetManager<IUIManager>();
            PrinterDrives = new ObservableCollection<PrinterDrive>();
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            PrinterDriveManager = AppManager.Instance.GetManager<IPrinterDriveManager>();
            // Within this class this subscription is the only way PrinterDrives gets filled. It
            // must be undone in DoDispose, because the manager's event otherwise keeps a reference
            // to this view model.
            PrinterDriveManager.PrinterDrivesChanged += OnPrinterDrivesCollectionChanged;
        }

        public async void LoadMore()
        {
            try
            {
                IsBusy = true;
                // The current count is the paging offset: with 20 drives listed, the request
                // starts at 20. Fetched drives reach the list through PrinterDrivesChanged, not
                // through this call's result.
                await PrinterDriveManager.GetPrinterDrivesAsync(PrinterDrives.Count, string.Empty);
            }
            catch (Exception e)
            {
                // Failures are logged and swallowed; the finally block still clears IsBusy.
                Logger.WriteLineError(string.Format("Load more printer drives ex :{0}", e));
            }
            finally
            {
                IsBusy = false;
            }
        }
        
        protected async void RefreshDataAsync(string keyword)
        {
            try
            {
                IsBusy = true;
                await PrinterDriveManager.RefreshAsync(keyword);
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format("Refresh printer drives error:{0}", ex));
            }
            finally
            {
                IsBusy = false;
            }
        }
        
        protected virtual void OnSelectedPrinterDriveChanged()
        {
            
        }
        
        private void OnPrinterDrivesCollectionChanged(object sender,
            CollectionChangedArgs<PrinterDrive> e)
        {
            foreach (var removeItem in e.RemovedItems)
            {
                // Matching is by Name, not by reference, and only the first entry with that Name
                // is removed.
                var existedItem = PrinterDrives.FirstOrDefault(d => d.Name == removeItem.Name);
                if (existedItem != null)
                    _platformManager.MainDispatcher.Invoke(() =>
                    {
                        PrinterDrives.Remove(existedItem);
                    });
            }

            foreach (var addedItem in e.AddedItems)
            {
                // An added drive whose Name is already listed is skipped, and the existing
                // instance stays in the list.
                var existedItem = PrinterDrives.FirstOrDefault(d => d.Name == addedItem.Name);
                if (existedItem == null)
                    _platformManager.MainDispatcher.Invoke(() =>
                    {
                        PrinterDrives.Add(addedItem);
                    });
            }
        }

        protected override void DoDispose()
        {
            base.DoDispose();
            PrinterDriveManager.PrinterDrivesChanged -= OnPrinterDrivesCollectionChanged;
        }
    }
}
