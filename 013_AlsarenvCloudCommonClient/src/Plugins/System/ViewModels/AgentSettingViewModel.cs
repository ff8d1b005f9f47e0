/*
 * Drives the agent settings page: it picks how the VBox device is searched for, loads and saves
 * the chosen mode and fixed IP through the local data manager, and runs the search. A search
 * starts from the Search button or when Active turns true. BeginSearchVBoxDevices stores the
 * settings and calls SearchvBox on a worker thread. On failure it re-enables the button at once;
 * on success it waits up to 30 seconds for the VBoxPageLoadSuccess event, signalled through an
 * AutoResetEvent. UltrasoundViewModel and DicomViewModel show status text pushed by the control
 * manager, and the search runs their retry commands.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.ObjectModel;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.VBoxNetWork;
using System.Text.RegularExpressions;

namespace Alsaren.vCloud.Common.Client.Plugins.System.ViewModels
{
	public class AgentSettingViewModel : ViewModel
	{
		private readonly IVBoxControlManager _vBoxControlManager;

		/// <summary>
		/// Recreated for each search and passed as a token to SearchvBox and Task.Run; OnSearch
		/// cancels it when the button is pressed while a search is running.
		/// </summary>
		private CancellationTokenSource _cancellationTokenSource;

		private bool _isSearching;

		private bool _active;

		private string _vboxIp;

		private readonly string _pattern = "^(25[0-5]|2[0-4]\\d|[0-1]?\\d?\\d)(\\.(25[0-5]|2[0-4]\\d|[0-1]?\\d?\\d)){3}$";

		private ILocalDataManager _localDataManager;

		private IUIManager _uiManager;

		private VBoxNetWorkData _vBoxNetworkData;

		private bool _showFixIp = false;

		private string _vBoxIpAddress;

		private VBoxSearchMode _selectedSearchMode;
    
		private string _shareFailedContent;

		/// <summary>
		/// Reset at the start of each search and set by OnVBoxLoadSuccess, so WaitVBoxPage ends
		/// early only for a page load signalled after that reset; otherwise it gives up after 30
		/// seconds.
		/// </summary>
		private readonly AutoResetEvent _searchingWaitor = new AutoResetEvent(false);

		public bool IsSearching
		{
			get => _isSearching;
			set
			{
				if (_isSearching != value)
				{
					_isSearching = value;
					OnPropertyChanged("IsSearching");
					// SearchSuccessed depends on IsSearching, so its binding is refreshed here
					// too.
					OnPropertyChanged(() => SearchSuccessed);
				}
			}
		}

		public bool Active
		{
			get => _active;
			set
			{
				if (_active != value)
				{
					_active = value;
					OnActiveChanged();
				}
			}
		}

		public string VBoxIp
		{
			get => _vboxIp;
			set
			{
				if (_vboxIp != value)
				{
					_vboxIp = value;
					OnPropertyChanged(() => VBoxIp);
				}
			}
		}

		/// <summary>
		/// True only when the control manager reports a non-empty VBoxUrl and no search is running;
		/// a null manager counts as not found.
		/// </summary>
		public bool SearchSuccessed => !string.IsNullOrEmpty(_vBoxControlManager?.VBoxUrl) && !IsSearching;

		public ButtonCommand SearchCommand { get; }

		public DicomViewModel DicomViewModel { get; }

		public bool ShowFixIp
		{
			get => _showFixIp;
			set
			{
				if (_showFixIp != value)
				{
					_showFixIp = value;
					OnPropertyChanged(() => ShowFixIp);
				}
			}
		}

		public string VBoxIpAddress
		{
			get => _vBoxIpAddress;
			set
			{
				if (_vBoxIpAddress != value)
				{
					_vBoxIpAddress = value;
					OnPropertyChanged(() => VBoxIpAddress);
				}
			}
		}

		public UltrasoundViewModel UltrasoundViewModel { get; }

		public ObservableCollection<VBoxSearchMode> VBoxSearchModes { get; }

		public VBoxSearchMode SelectedSearchMode
		{
			get => _selectedSearchMode;
			set
			{
				if (_selectedSearchMode != value)
				{
					_selectedSearchMode = value;
					// Changing the mode resets the control manager through SetInitialValues, and
					// the fixed IP box shows only for FixIp.
					_vBoxControlManager.SetInitialValues();
					ShowFixIp = _selectedSearchMode == VBoxSearchMode.FixIp;
					OnPropertyChanged(() => SelectedSearchMode);
				}
			}
		}

		public AgentSettingViewModel()
		{
			_vBoxControlManager = AppManager.Instance.GetManager<IVBoxControlManager>();
			DicomViewModel = new DicomViewModel();
			UltrasoundViewModel = new UltrasoundViewModel();
			VBoxSearchModes = new ObservableCollection<VBoxSearchMode>();
           
			// BroadCast is left out of the modes the user can pick.
			foreach (VBoxSearchMode value in Enum.GetValues(typeof(VBoxSearchMode)))
			{
				if (value != VBoxSearchMode.BroadCast)
				{
					VBoxSearchModes.Add(value);
				}
			}
            
			SearchCommand = new ButtonCommand(OnSearch, "Search");
			_localDataManager = AppManager.Instance.GetManager<ILocalDataManager>();
			_uiManager = AppManager.Instance.GetManager<IUIManager>();
			_vBoxNetworkData = _localDataManager.Get<VBoxNetWorkData>(null);
			VBoxIpAddress = _vBoxNetworkData.VBoxIpAddress;
			VBoxSearchMode searchMode = _vBoxNetworkData.VBoxSearchMode;
			// A stored mode that is not offered, such as BroadCast, falls back to Ping.
			if (!VBoxSearchModes.Contains(searchMode))
			{
				searchMode = VBoxSearchMode.Ping;
			}

			// Set through the property, so that when the mode differs from the field's default,
			// SetInitialValues and ShowFixIp run as they would for a user choice.
			SelectedSearchMode = searchMode;
			// Unsubscribed in DoDispose.
			_vBoxControlManager.VBoxPageLoadSuccess += OnVBoxLoadSuccess;
		}

		private void OnVBoxLoadSuccess(object sender, int e)
		{
			_searchingWaitor.Set();
		}

		protected override void DoDispose()
		{
			_vBoxControlManager.VBoxPageLoadSuccess -= OnVBoxLoadSuccess;
		}

		public string ShareFailedContent
		{
			get => _shareFailedContent;
			set
			{
				if (_shareFailedContent != value)
				{
					_shareFailedContent = value;
					OnPropertyChanged(() => ShareFailedContent);
				}
			}
		}

		/// <summary>
		/// This method is async void, so callers do not wait for it, and exceptions inside the
		/// worker lambda are logged there. An invalid fixed IP returns before anything is stored or
		/// IsSearching changes. Otherwise the mode, and for FixIp the address, are saved before
		/// searching.
		/// </summary>
		private async void BeginSearchVBoxDevices()
		{
			AppManager.Instance.GetManager<IRealTimeVideoManager>().OnLocalMiningCloseNotice();
			// Clears a page-load signal left over from an earlier search.
			this._searchingWaitor.Reset();
			this._vBoxNetworkData.VBoxSearchMode = this._selectedSearchMode;
			if (SelectedSearchMode == VBoxSearchMode.FixIp)
			{
				if (!ValidateIpAddress())
				{
					Logger.WriteLineWarn("Invalid fix ip," + VBoxIpAddress);
                    
					return;
				}

				_vBoxNetworkData.IsFixIp = ShowFixIp;
				_vBoxNetworkData.VBoxIpAddress = VBoxIpAddress;
			}

			_localDataManager.Store(_vBoxNetworkData);
			IsSearching = true;
			SearchCommand.IsEnabled = false;
			DicomViewModel.Description = null;
			UltrasoundViewModel.Description = null;
			// The previous source is disposed and replaced, so each search has its own token for
			// OnSearch to cancel.
			_cancellationTokenSource?.Dispose();
			_cancellationTokenSource = new CancellationTokenSource();
			bool isTimoutHappend = false;
			CancellationToken cancelToken = _cancellationTokenSource.Token;
			await Task.Run(() =>
			{
				try
				{
					// A false result from the search is treated as a timeout.
					bool isSearchVBoxOk = _vBoxControlManager.SearchvBox(SelectedSearchMode, cancelToken, VBoxIpAddress);
					isTimoutHappend = !isSearchVBoxOk;
					// The shared-network hint is set only when the search fails and the manager's
					// ShareNetworkFailedTime has reached 8.
					if(isTimoutHappend && _vBoxControlManager.ShareNetworkFailedTime >= 8)
					{
						ShareFailedContent = TranslateHelper.Translate("InnerNetAdapterSharedFailedTip");
					}
					// Both retry commands are executed after every search that does not throw,
					// whether or not it found the device.
					UltrasoundViewModel.RetryCommand.Execute(null);
					DicomViewModel.RetryCommand.Execute(null);
				}
				catch (Exception ex)
				{
					Logger.WriteLineError(string.Format("BeginSearchVBoxDevices error:{0}", ex));
				}
			}, cancelToken);

			// After a failure the button comes back at once; after a success the page stays busy
			// until the VBox page signals it has loaded or 30 seconds pass.
			if (isTimoutHappend)
			{
				IsSearching = false;
				SearchCommand.IsEnabled = true;
			}
			else
			{
				WaitVBoxPage();
			}
		}

		/// <summary>
		/// Blocks a pool thread on the wait handle, then clears IsSearching and re-enables the
		/// button through the main dispatcher.
		/// </summary>
		private async void WaitVBoxPage()
		{
			await Task.Run((() =>
			{
				_searchingWaitor.WaitOne(30000);
				AppManager.Instance.GetManager<IPlatformManager>().MainDispatcher.Invoke((() =>
				{
					IsSearching= false;
					SearchCommand.IsEnabled= true;
				}));
			}));
		}

		/// <summary>
		/// The same button cancels a running search; pressing it while idle starts a new one.
		/// </summary>
		private void OnSearch(object obj)
		{
			if (IsSearching)
			{
				_cancellationTokenSource.Cancel(false);
				return;
			}

			BeginSearchVBoxDevices();
		}

		/// <summary>
		/// Activating the page starts a search unless one is already running; deactivating does
		/// nothing.
		/// </summary>
		private void OnActiveChanged()
		{
			if (Active && !IsSearching)
			{
				BeginSearchVBoxDevices();
			}
		}

		/// <summary>
		/// For null, empty or non-matching text, shows the IPFormatValidation hint and returns
		/// false.
		/// </summary>
		private bool ValidateIpAddress()
		{
			if (!string.IsNullOrEmpty(VBoxIpAddress) && Regex.IsMatch(VBoxIpAddress, _pattern))
			{
				return true;
			}

			_uiManager.ShowHintMessage("IPFormatValidation");
			return false;
		}
	}

	/// <summary>
	/// Mirrors the text from the control manager's UltrasoundStatusChanged event into Description;
	/// its Retry command is created hidden and is executed by the agent search.
	/// </summary>
	public class UltrasoundViewModel : ViewModel
	{
		private readonly IVBoxControlManager _vBoxControlManager;

		public ButtonCommand RetryCommand { get; }

		public UltrasoundViewModel()
			: base()
		{
			_vBoxControlManager = AppManager.Instance.GetManager<IVBoxControlManager>();
			_vBoxControlManager.UltrasoundStatusChanged += OnUltrasoundStatusChanged;
			RetryCommand = new ButtonCommand(OnRetry, "Retry")
			{
				IsVisible = false
			};
		}

		private void OnUltrasoundStatusChanged(object sender, string e)
		{
			Description = e;
		}

		/// <summary>
		/// Fetches the ultrasound's server address and unique id, then asks the manager to assign
		/// it to the user; a null result is only logged.
		/// </summary>
		private async void OnRetry(object obj)
		{
			UltrasoundContent uniqueIdAsync = await _vBoxControlManager.GetUltrasoundUniqueIdAsync();
			if (uniqueIdAsync == null)
			{
				Logger.WriteLineError("Can not get ultrasoundContent");
			}
			else
			{
				await _vBoxControlManager.AssignUltrasoundToUserAsync(uniqueIdAsync.ServerAddress, uniqueIdAsync.UniqueId);
			}
		}
	}

	/// <summary>
	/// Shows the DICOM port mapping status, and shows Retry only while the manager reports the port
	/// as unmapped.
	/// </summary>
	public class DicomViewModel : ViewModel
	{
		private readonly IVBoxControlManager _vBoxControlManager;

		public ButtonCommand RetryCommand { get; }

		public DicomViewModel()
		{
			_vBoxControlManager = AppManager.Instance.GetManager<IVBoxControlManager>();
			_vBoxControlManager.MapPortStatusChanged += OnMapPortStatusChanged;
			RetryCommand = new ButtonCommand(OnRetry, "Retry")
			{
				IsVisible = false
			};
		}

		private void OnMapPortStatusChanged(object sender, string e)
		{
			Description = e;
			SetRetryButtonVisibleStatus();
		}

		/// <summary>
		/// Skips the fetch when the port is already mapped; otherwise it gets the DICOM port,
		/// records it with SetPortMapped and then refreshes Retry's visibility. A null fetch
		/// returns early and leaves the visibility unchanged.
		/// </summary>
		private async void OnRetry(object obj)
		{
			if (!_vBoxControlManager.PortIsMapped)
			{
				DicomContent dicomPortAsync = await _vBoxControlManager.GetDicomPortAsync();
				if (dicomPortAsync == null)
				{
					Logger.WriteLineError("Can not get dicom content");
					return;
				}

				_vBoxControlManager.SetPortMapped(dicomPortAsync);
			}

			SetRetryButtonVisibleStatus();
		}

		private void SetRetryButtonVisibleStatus()
		{
			RetryCommand.IsVisible = !_vBoxControlManager.PortIsMapped;
		}
	}
}
