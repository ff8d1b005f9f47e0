/*
 * Exposes setting parameters to the UI as typed option view models that share one save routine. A
 * change to Value is written into the wrapped parameter and notified, and when AutoSave is on it
 * is persisted right away. The range variants instead save only when their LostFocusCommand runs.
 * SaveValue chooses between the user-common store and the user store by section and name.
 * SetToSavedValue restores the last saved value through the same setter, which notifies and saves
 * again. The startup-run variant also registers or unregisters OS auto-start whenever its value
 * changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Setting.Shared.ConfigModel.Parameters;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Shared.Common.Commands;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.System.ViewModels
{

    public abstract class SettingOptionViewModel<T> : ViewModel, ISettingOptionViewModel where T : IParameter
    {
        /// <summary>
        /// Subclasses read and write the parameter's Value directly through this field.
        /// </summary>
        protected T Parameter;

        protected SettingOptionViewModel(T parameter)
        {
            // Every option saves on change unless a caller turns AutoSave off. Description becomes
            // null for a null parameter.
            AutoSave = true;
            Parameter = parameter;
            Description = parameter?.Name;
        }

        public bool AutoSave { get; set; }

        /// <summary>
        /// Parameters in the "DeviceInfo", "UserCommonSetting" or "SystemDeviceInfo" sections go to
        /// the common store and are then marked saved with ChangeSavedValue. Every other section
        /// goes to the user store, except the parameter named "StartupAutoRun", which also goes to
        /// the common store. Only the first branch updates the saved value, so other sections keep
        /// their old saved value until UpdateSavedValue is called.
        /// </summary>
        public void SaveValue()
        {
            var systemManager = AppManager.Instance.GetManager<ISystemManager>();

            if (Parameter.Section == "DeviceInfo" || Parameter.Section == "UserCommonSetting"
                || Parameter.Section == "SystemDeviceInfo")
            {
                systemManager.SaveUserCommonSetting();

                Parameter.ChangeSavedValue();
            }
            else
            {
                if (Parameter.Name != "StartupAutoRun")
                {
                    systemManager.SaveUserSetting();
                }
                else
                {
                    systemManager.SaveUserCommonSetting();
                }
            }
        }

        /// <summary>
        /// No-op in the base. The typed subclasses assign SavedValue through their Value setter, so
        /// a restore notifies bindings and autosaves like a user edit.
        /// </summary>
        public virtual void SetToSavedValue()
        {

        }

        public void UpdateSavedValue()
        {
            Parameter.ChangeSavedValue();
        }
    }

    public class StringOptionViewModel : SettingOptionViewModel<StringParameter>
    {
        public StringOptionViewModel(StringParameter parameter)
            : base(parameter)
        {

        }

        public string Value
        {
            get { return Parameter.Value; }
            set
            {
                // Static Equals, so a change between null and a string is detected without
                // throwing.
                if (!Equals(Parameter.Value, value))
                {
                    Parameter.Value = value;
                    OnPropertyChanged(()=> Value);
                    if (AutoSave)
                    {
                        SaveValue();
                    }
                }
            }
        }

        public override void SetToSavedValue()
        {
            Value = Parameter.SavedValue;
        }
    }

    public class BoolOptionViewModel : SettingOptionViewModel<BoolParameter>
    {
        public BoolOptionViewModel(BoolParameter parameter)
            : base(parameter)
        {

        }

        public bool Value
        {
            get { return Parameter.Value; }
            set
            {
                if (Parameter.Value != value)
                {
                    Parameter.Value = value;
                    OnPropertyChanged(()=> Value);
                    OnValueChanged();
                }
            }
        }

        /// <summary>
        /// Hook that runs after every real change. StartupAutoRunOptionViewModel extends it to
        /// update OS registration.
        /// </summary>
        protected virtual void OnValueChanged()
        {
            if (AutoSave)
            {
                SaveValue();
            }
        }

        public override void SetToSavedValue()
        {
            Value = Parameter.SavedValue;
        }
    }

    public class IntOptionViewModel : SettingOptionViewModel<IntParameter>
    {
        public IntOptionViewModel(IntParameter parameter)
            : base(parameter)
        {

        }

        public int Value
        {
            get { return Parameter.Value; }
            set
            {
                if (Parameter.Value != value)
                {
                    Parameter.Value = value;
                    OnPropertyChanged(() => Value);
                    if (AutoSave)
                    {
                        SaveValue();
                    }
                }
            }
        }

        public override void SetToSavedValue()
        {
            Value = Parameter.SavedValue;
        }
    }

    public class LongOptionViewModel:SettingOptionViewModel<LongParameter>
    {
        public LongOptionViewModel(LongParameter parameter):base(parameter)
        {
            
        }

        public long Value
        {
            get { return Parameter.Value; }
            set
            {
                if (Parameter.Value != value)
                {
                    Parameter.Value = value;
                    OnPropertyChanged(() => Value);
                    if (AutoSave)
                    {
                        SaveValue();
                    }
                }
            }
        }

        public override void SetToSavedValue()
        {
            Value = Parameter.SavedValue;
        }
    }

    public class EnumStringOptionViewModel : SettingOptionViewModel<EnumStringParameter>
    {
        private IReadOnlyList<string> _options;

        public EnumStringOptionViewModel(EnumStringParameter parameter)
            : base(parameter)
        {
            // ToList takes a snapshot of Source at construction, so later changes to Source appear
            // only if Options is reassigned.
            Options = Parameter.Source.ToList();
        }

        public string Value
        {
            get { return Parameter.Value; }
            set
            {
                if (Parameter.Value != value)
                {
                    Parameter.Value = value;
                    OnPropertyChanged(() => Value);
                    if (AutoSave)
                    {
                        SaveValue();
                    }
                }
            }
        }

        public IReadOnlyList<string> Options
        {
            get
            {
                return _options;
            }
            set
            {
                // Compares the list references, so assigning a new list with the same items still
                // raises a change notification.
                if (!Equals(_options, value))
                {
                    _options = value;
                    OnPropertyChanged(() => Options);
                }
            }
        }

        public override void SetToSavedValue()
        {
            Value = Parameter.SavedValue;
        }
    }

    /// <summary>
    /// Range values are not saved in their setters. Saving waits until the bound control loses
    /// focus, so a series of slider steps is persisted once.
    /// </summary>
    public abstract class RangeOptionViewModel<T>:SettingOptionViewModel<T> where T : IParameter
    {
        protected RangeOptionViewModel(T parameter)
            : base(parameter)
        {
            LostFocusCommand = new RelayCommand(OnExecuteLostFocus);
        }

        private void OnExecuteLostFocus(object o)
        {
            if (AutoSave)
            {
                SaveValue();
            }
        }

        public ICommand LostFocusCommand { get; }
    }

    public class RangeIntOptionViewModel : RangeOptionViewModel<RangeIntParameter>
    {
        private readonly string _valueFormat;
        public RangeIntOptionViewModel(RangeIntParameter parameter, string key)
            :base(parameter)
        {
            // Changes made to the parameter directly, not through this view model, still refresh
            // Value and ValueDescription. The handler is removed in DoDispose.
            Parameter.ValueChanged += OnParameterValueChanged;
            // "CineInterval" uses a translated format text, while every other key shows the bare
            // number, so 5 displays as "5".
            if (key == "CineInterval")
            {
                _valueFormat = TranslateHelper.Translate("CineIntervalFormat");
            }
            else
            {
                _valueFormat = "{0}";
            }
        }

        private void OnParameterValueChanged(object sender, EventArgs e)
        {
            OnPropertyChanged(() => Value);
            OnPropertyChanged(() => ValueDescription);
        }

        public int Value
        {
            get { return Parameter.Value; }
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

        public int MinValue
        {
            get { return Parameter.MinValue; }
        }

        public int MaxValue
        {
            get { return Parameter.MaxValue; }
        }

        public string ValueDescription
        {
            get
            {
                return string.Format(_valueFormat, Value);
            }
        }

        public override void SetToSavedValue()
        {
            Value = Parameter.SavedValue;
        }

        protected override void DoDispose()
        {
            Parameter.ValueChanged -= OnParameterValueChanged;
        }
    }

    public class RangeLongOptionViewModel:RangeOptionViewModel<RangeLongParameter>
    {
        private readonly string _valueFormat;
        /// <summary>
        /// "CacheSize" switches ValueDescription to byte-size display. Any other key is itself used
        /// as the format string.
        /// </summary>
        public RangeLongOptionViewModel(RangeLongParameter parameter, string key)
            : base(parameter)
        {
            if (key == "CacheSize")
            {
                _valueFormat = "DiskSize";
            }
            else
            {
                _valueFormat = key;
            }
        }

        public long Value
        {
            get { return Parameter.Value; }
            set
            {
                if (Parameter.Value != value)
                {
                    Parameter.Value = value;
                    OnPropertyChanged(() => Value);
                    OnPropertyChanged(()=>ValueDescription);
                }
            }
        }

        public long MinValue
        {
            get { return Parameter.MinValue; }
        }

        public long MaxValue
        {
            get { return Parameter.MaxValue; }
        }

        public string ValueDescription
        {
            get
            {
                // Picks the largest unit whose size the value reaches. For example, 1536 gives
                // 1536 / 1024 = 1.5, shown as "1.50 KB", and 1048576 shows "1.00 MB". Values below
                // 1024 are shown as a plain count with " Byte".
                if (_valueFormat == "DiskSize")
                {
                    if (Value == 1024)
                    {
                        return "1.00 KB";
                    }
                    if (Value > 1024 && Value < 1048576)
                    {
                        return (Value / 1024d).ToString("f2") + " KB";
                    }
                    if (Value == 1048576)
                    {
                        return "1.00 MB";
                    }
                    if (Value > 1048576 && Value < 1073741824)
                    {
                        return (Value / 1048576d).ToString("f2") + " MB";
                    }
                    if (Value == 1073741824)
                    {
                        return "1.00 GB";
                    }
                    if (Value > 1073741824 && Value < 1099511627776)
                    {
                        return (Value / 1073741824d).ToString("f2") + " GB";
                    }
                    if (Value == 1099511627776)
                    {
                        return "1.00 TB";
                    }
                    if (Value > 1099511627776)
                    {
                        return (Value / 1099511627776d).ToString("f2") + " TB";
                    }
                    return Value + " Byte";
                }
                // Zero and negative values show nothing. Otherwise the key is applied as a format
                // with the value as argument {0}.
                return Value > 0 ? string.Format(_valueFormat, Value) : string.Empty;
            }
        }

        public override void SetToSavedValue()
        {
            Value = Parameter.SavedValue;
        }
    }

    /// <summary>
    /// Keeps the OS auto-start registration in line with a bool setting. It syncs once when
    /// constructed and again after each change.
    /// </summary>
    public class StartupAutoRunOptionViewModel : BoolOptionViewModel
    {
        public StartupAutoRunOptionViewModel(BoolParameter parameter)
            : base(parameter)
        {
            SychronizeAutoShartupStatus();
        }

        protected override void OnValueChanged()
        {
            // The base saves the value first when AutoSave is on. For a parameter named
            // "StartupAutoRun", SaveValue sends it to the common store.
            base.OnValueChanged();
            SychronizeAutoShartupStatus();
        }

        private void SychronizeAutoShartupStatus()
        {
            var platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            // The same fixed registration name is used to register and unregister, so both calls
            // act on the same entry.
            var appName = "vCloud.Windows";
            if (Value)
            {
                platformManager.RegisterAutoStartup(appName);
            }
            else
            {
                platformManager.UnRegisterAutoStartup(appName);
            }
        }
    }
}
