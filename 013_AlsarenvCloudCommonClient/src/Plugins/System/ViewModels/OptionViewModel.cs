/*
 * Typed view models that bind settings screens to configuration parameters. Each one reads and
 * writes its Value straight through to the wrapped parameter and raises a property change. While
 * AutoSave is on, it persists through the base SaveValue. Range options only notify on each edit
 * and save when LostFocusCommand runs. SetToSavedValue reverts by assigning through the Value
 * setter, so a revert is itself announced and, outside the range types, saved when AutoSave is on.
 * The startup option also registers or unregisters the app with the platform, and the storage-disk
 * option keeps a per-account disk choice that changes only after the user confirms.
 */
using Alsaren.vCloud.Common.Client.Common.Commands;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Client.Enums;
using Alsaren.IUS.Common.Setting.ConfigModel.Parameters;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Parameter;

namespace Alsaren.vCloud.Common.Client.Plugins.System.ViewModels
{
	/// <summary>
	/// 字符串型配置选项ViewModel
	/// </summary>
	public class StringOptionViewModel : SettingOptionViewModel<StringParameter>
	{
		public StringOptionViewModel(StringParameter parameter)
			: base(parameter)
		{
		}

		#region Public

		/// <summary>
		/// Static Equals compares strings by value and accepts null on either side, so assigning
		/// the same text again does nothing: no notification and no save.
		/// </summary>
		public string Value
		{
			get => Parameter.Value;
			set
			{
				if (!Equals(Parameter.Value, value))
				{
					
					Parameter.Value = value;
					OnPropertyChanged(() => Value);

					if (AutoSave)
						SaveValue();
				}
			}
		}

		/// <summary>
		/// 刷新ViewModel的值为已保存过的参数值
		/// </summary>
		public override void SetToSavedValue()
		{
			Value = Parameter.SavedValue;
		}

		#endregion
	}

	/// <summary>
	/// 布尔型配置选项ViewModel
	/// </summary>
	public class BoolOptionViewModel : SettingOptionViewModel<BoolParameter>
	{
		public BoolOptionViewModel(BoolParameter parameter)
			: base(parameter)
		{
		}

		public bool Value
		{
			get => Parameter.Value;
			set
			{
				if (Parameter.Value != value)
				{
					Parameter.Value = value;
					OnPropertyChanged(() => Value);
					OnValueChanged();
				}
			}
		}

		/// <summary>
		/// Runs only when Value actually changed, after the notification; subclasses override it to
		/// act on the new value.
		/// </summary>
		protected virtual void OnValueChanged()
		{
			if (AutoSave)
				SaveValue();
		}

		#region publid methods

		/// <summary>
		/// 刷新ViewModel的值为已保存过的参数值
		/// </summary>
		public override void SetToSavedValue()
		{
			Value = Parameter.SavedValue;
		}

		#endregion
	}

	/// <summary>
	/// 开机自启动选项ViewModel
	/// </summary>
	public class StartupAutoRunOptionViewModel : BoolOptionViewModel
	{
		/// <summary>
		/// The base constructors have already stored the parameter, so Value here is the loaded
		/// setting. The platform auto-start state is aligned with it on every construction, even if
		/// the value never changes afterwards.
		/// </summary>
		public StartupAutoRunOptionViewModel(BoolParameter parameter)
			: base(parameter)
		{
			//根据参数来设置开机自启动的状态
			SychronizeAutoShartupStatus();
		}

		/// <summary>
		/// The base call saves first (when AutoSave is on) and the platform registration follows,
		/// so the stored setting is written before the platform call.
		/// </summary>
		protected override void OnValueChanged()
		{
			base.OnValueChanged();

			SychronizeAutoShartupStatus();
		}

		#region private methods


		/// <summary>
		/// 根据参数设置开机自启状态
		/// </summary>
		private void SychronizeAutoShartupStatus()
		{
			// Resolves the platform manager on each call and passes a fixed process name; true
			// registers auto-start, false removes it.
			IPlatformManager platformManager = AppManager.Instance.GetManager<IPlatformManager>();
			string processName = "vCloud.Windows";
			if (Value)
			{
				platformManager.RegisterAutoStartup(processName);
			}
			else
			{
				platformManager.UnRegisterAutoStartup(processName);
			}
		}

		#endregion
	}

	/// <summary>
	/// 整型配置选项ViewModel
	/// </summary>
	public class IntOptionViewModel : SettingOptionViewModel<IntParameter>
	{
		public IntOptionViewModel(IntParameter parameter)
			: base(parameter)
		{
		}

		#region Public

		public int Value
		{
			get => Parameter.Value;
			set
			{
				if (Parameter.Value != value)
				{
					Parameter.Value = value;
					OnPropertyChanged(() => Value);

					if (AutoSave)
						SaveValue();
				}
			}
		}

		/// <summary>
		/// 刷新ViewModel的值为已保存过的参数值
		/// </summary>
		public override void SetToSavedValue()
		{
			Value = Parameter.SavedValue;
		}

		#endregion
	}

	/// <summary>
	/// Long型配置选项ViewModel
	/// </summary>
	public class LongOptionViewModel : SettingOptionViewModel<LongParameter>
	{
		public LongOptionViewModel(LongParameter parameter)
			: base(parameter)
		{
		}
		#region Public

		public long Value
		{
			get => Parameter.Value;
			set
			{
				if (Parameter.Value != value)
				{
					Parameter.Value = value;
					OnPropertyChanged(() => Value);

					if (AutoSave)
						SaveValue();
				}
			}
		}

		/// <summary>
		/// 刷新ViewModel的值为已保存过的参数值
		/// </summary>
		public override void SetToSavedValue()
		{
			Value = Parameter.SavedValue;
		}

		#endregion
	}

	/// <summary>
	/// 字符串型枚举配置选项ViewModel
	/// </summary>
	public class EnumStringOptionViewModel : SettingOptionViewModel<EnumStringParameter>
	{
		private IReadOnlyList<string> _options;

		public EnumStringOptionViewModel(EnumStringParameter parameter)
			: base(parameter)
		{
			// ToList copies the parameter's source once, so later changes to the source are not
			// seen unless Options is reassigned.
			Options = Parameter.Source.ToList();
		}

		#region Public

		public string Value
		{
			get => Parameter.Value;
			set
			{
				if (Parameter.Value != value)
				{
					Parameter.Value = value;
					OnPropertyChanged(() => Value);

					if (AutoSave)
						SaveValue();
				}
			}
		}

		public IReadOnlyList<string> Options
		{
			get => _options;

			set
			{
				// For list values Equals compares references, so assigning a new list with the
				// same items still raises a change.
				if (!Equals(_options, value))
				{
					_options = value;
					OnPropertyChanged(() => Options);
				}
			}
		}

		/// <summary>
		/// 刷新ViewModel的值为已保存过的参数值
		/// </summary>
		public override void SetToSavedValue()
		{
			Value = Parameter.SavedValue;
		}

		#endregion
	}

	public abstract class RangeOptionViewModel<T> : SettingOptionViewModel<T>
		where T : IParameter
	{
		protected RangeOptionViewModel(T parameter)
			: base(parameter)
		{
			// Range setters only notify; saving is tied to this command, so persistence happens
			// when the bound control loses focus, not on every intermediate value.
			LostFocusCommand = new RelayCommand(OnExecuteLostFocus);
		}

		#region 事件响应

		private void OnExecuteLostFocus(object o)
		{
			if (AutoSave)
				SaveValue();
		}

		#endregion

		#region Public

		/// <summary>
		/// 失去焦点命令
		/// </summary>
		public global::System.Windows.Input.ICommand LostFocusCommand { get; }

		#endregion
	}

	/// <summary>
	/// 整型带范围的配置选项ViewModel
	/// </summary>
	public class RangeIntOptionViewModel : RangeOptionViewModel<RangeIntParameter>
	{
		/// <summary>
		/// Composite format used by ValueDescription, chosen once from the key passed to the
		/// constructor.
		/// </summary>
		private readonly string _valueFormat;

		public RangeIntOptionViewModel(RangeIntParameter parameter, string key)
			: base(parameter)
		{			
			// Also listens to the parameter itself, so changes made to it outside this view model
			// still refresh Value and ValueDescription; DoDispose removes the handler.
			Parameter.ValueChanged += OnParameterValueChanged;

			// Only the CineInterval key gets a translated format; every other key shows the plain
			// number, e.g. Value 5 gives "5".
			if (key == "CineInterval")
				_valueFormat = TranslateHelper.Translate("CineIntervalFormat");
			else
				_valueFormat = "{0}";
		}

		private void OnParameterValueChanged(object sender, global::System.EventArgs e)
		{
			OnPropertyChanged(() => Value);
			OnPropertyChanged(() => ValueDescription);
		}

		#region Public

		public int Value
		{
			get => Parameter.Value;
			set
			{
				if (Parameter.Value != value)
				{
					Parameter.Value = value;
					OnPropertyChanged(() => Value);
					OnPropertyChanged(() => ValueDescription);
				}
			}
		}

		public int MinValue => Parameter.MinValue;

		public int MaxValue => Parameter.MaxValue;

		/// <summary>
		/// Recomputed on each read from the current format and Value, which is why the setter and
		/// the parameter event both raise a change for it.
		/// </summary>
		public string ValueDescription => string.Format(_valueFormat, Value);

		/// <summary>
		/// 刷新ViewModel的值为已保存过的参数值
		/// </summary>
		public override void SetToSavedValue()
		{
			Value = Parameter.SavedValue;
		}

		#endregion

		#region Protected

		/// <summary>
		/// Dispose方法的具体逻辑实现
		/// </summary>
		protected override void DoDispose()
		{
			Parameter.ValueChanged -= OnParameterValueChanged;
		}

		#endregion
	}

	/// <summary>
	/// Long型带范围的配置选项ViewModel
	/// </summary>
	public class RangeLongOptionViewModel : RangeOptionViewModel<RangeLongParameter>
	{
		/// <summary>
		/// Holds either a real composite format or the marker DiskSize, which ValueDescription
		/// treats as a request for byte-size text instead of passing it to string.Format.
		/// </summary>
		private readonly string _valueFormat;

		public RangeLongOptionViewModel(RangeLongParameter parameter, string key)
			: base(parameter)
		{
			// CacheSize is shown as a byte size; any other key shows the bare number.
			if (key == "CacheSize")
				_valueFormat = "DiskSize";
			else
				_valueFormat = "{0}";
		}

		#region Public

		public long Value
		{
			get => Parameter.Value;
			set
			{
				if (Parameter.Value != value)
				{
					Parameter.Value = value;
					OnPropertyChanged(() => Value);
					OnPropertyChanged(() => ValueDescription);
				}
			}
		}

		public long MinValue => Parameter.MinValue;

		public long MaxValue => Parameter.MaxValue;

		/// <summary>
		/// In DiskSize mode it picks the largest binary unit (1024 per step) that the value reaches
		/// and prints two decimals in the current culture. For example, 1536 gives 1.5 and so "1.50
		/// KB", and 3221225472 gives "3.00 GB". Anything under 1024, including 0 or negatives,
		/// falls through to "N Byte".
		/// </summary>
		public string ValueDescription
		{
			get
			{
				if (_valueFormat == "DiskSize")
				{
					if (Value == 1024)
						return "1.00 KB";
					if (Value > 1024 && Value < 1048576)
						return (Value/1024.0).ToString("f2") + " KB";
					if (Value == 1048576)
						return "1.00 MB";
					if (Value > 1048576 && Value < 1073741824)
						return (Value/1048576.0).ToString("f2") + " MB";
					if (Value == 1073741824)
						return "1.00 GB";
					if (Value > 1073741824 && Value < 1099511627776)
						return (Value/1073741824.0).ToString("f2") + " GB";
					if (Value == 1099511627776)
						return "1.00 TB";
					if (Value > 1099511627776)
						return (Value/1099511627776.0).ToString("f2") + " TB";

					return Value + " Byte";
				}

				// Reached only for plain formats: zero or negative values show as empty text,
				// positive ones through the format.
				if (Value <= 0)
					return string.Empty;

				return string.Format(_valueFormat, Value);
			}
		}

		/// <summary>
		/// 刷新ViewModel的值为已保存过的参数值
		/// </summary>
		public override void SetToSavedValue()
		{
			Value = Parameter.SavedValue;
		}

		#endregion
	}

	/// <summary>
	/// Storage Disk配置选项ViewModel
	/// </summary>
	public class StorageDiskOptionViewModel : SettingOptionViewModel<EnumStorageDiskParametrer>
	{
		public StorageDiskOptionViewModel(EnumStorageDiskParametrer parameter)
			: base(parameter)
		{
			// Lists the names of fixed drives present when the view model is built; drives added
			// later are not picked up.
			Disks = new List<string>(DriveInfo.GetDrives().Where(d => d.DriveType == DriveType.Fixed).Select(d => d.Name));
			var localData = AppManager.Instance.GetManager<ILocalDataManager>();
			string currentAccountId = localData.AccountId;
			// Each account has its own disk entry; the first one matching the current account ID
			// is used.
			_storageDiskInfo = parameter.StorageDiskInfos.FirstOrDefault(i => i.AccountId == currentAccountId);
			// With no entry yet, one is created pointing at the platform root folder and handed to
			// the parameter.
			if (_storageDiskInfo == null)
			{
				IPlatformManager platformManager = AppManager.Instance.GetManager<IPlatformManager>();
				_storageDiskInfo = new StorageDiskInfo()
				{
					AccountId = currentAccountId,
					Disk = platformManager.RootFolderPath
				};
				parameter.AddStorageDiskParameter(_storageDiskInfo);
			}
			// The value equals the current disk, so the setter's comparison stops it and no
			// confirmation dialog appears during construction.
			SelectedDisk = _storageDiskInfo.Disk;
		}


		/// <summary>
		/// The entry object found in or added to the parameter; SelectedDisk edits its Disk in
		/// place.
		/// </summary>
		private readonly StorageDiskInfo _storageDiskInfo;

		#region Public

		public List<string> Disks { get; }

		public string SelectedDisk
		{
			get => _storageDiskInfo?.Disk;
			set
			{
				// Only a different disk triggers the prompt; if the user does not choose OK,
				// nothing is stored, saved or announced.
				if (_storageDiskInfo.Disk != value)
				{				
					if (AppManager.Instance.GetManager<IUIManager>().ShowMessageBox("Warning", "ConfirmChangeDisk", MessageBoxButtonEnum.OKCancel)
						== MessageBoxResult.OK)
					{
						_storageDiskInfo.Disk = value;
						// Writes the common settings directly, regardless of AutoSave and without
						// going through SaveValue.
						SaveCommonChange();
						OnPropertyChanged(() => SelectedDisk);
					}
				}
			}

		}

		#endregion

		#region private

		private void SaveCommonChange()
		{
			Parameter.ChangeParameterValue(Parameter);
			AppManager.Instance.GetManager<ISystemManager>().SaveUserCommonSetting();
		}

		#endregion
	}
}
