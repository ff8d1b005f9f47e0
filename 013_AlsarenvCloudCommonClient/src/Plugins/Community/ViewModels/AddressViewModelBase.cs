/*
 * Base row view model that wraps one address and gives it a display name, an alphabetic index
 * catalog and a selectable Checked state. Setting DisplayName converts it with PinYinConverter and
 * takes DisplayCatalog from the first letter, falling back to "#". An optional function passed to
 * the constructor can block Checked from being set, and the commands built there toggle or clear
 * it. Subclasses supply the touch behaviour.
 */
using Alsaren.vCloud.Common.Client.Common.Commands;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Community.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Community.Utilities;

namespace Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels
{
    public abstract class AddressViewModelBase<T> : ViewModel, IAddressViewModel where T : IAddress
    {
        /// <summary>
        /// Matches a single Latin letter once the first pinyin character has been upper-cased.
        /// </summary>
        private readonly global::System.Text.RegularExpressions.Regex _displayCatalogReg =
            new global::System.Text.RegularExpressions.Regex("^[A-Za-z]+$");

        private readonly Func<bool> _checkFunc;

        private byte[] _icon;
        protected abstract void OnTouchCommandExecute(object obj);
        public ButtonCommand TouchCommand { get; }

        public byte[] Icon
        {
            get => _icon;
            protected set
            {
                // Arrays are compared by reference, so assigning a new array with identical bytes
                // still raises a change notification.
                if (_icon == value)
                    return;
                _icon = value;
                OnPropertyChanged(() => Icon);
            }
        }

        public string SpecialDisplayCatalog => "#";
        private string _displayPinYinName;
        private string _displayCatalog;
        private string _displayName;

        public string DisplayName
        {
            get => _displayName;
            set
            {
                _displayName = value;
                try
                {
                    // Example: a name whose pinyin starts with "z" gets catalog "Z"; one that
                    // starts with a digit or symbol, or converts to null or empty, gets "#".
                    _displayPinYinName = PinYinConverter.Get(_displayName);
                    if (!string.IsNullOrEmpty(_displayPinYinName))
                    {
                        var firstChar = _displayPinYinName.Substring(0, 1).ToUpper();
                        DisplayCatalog = _displayCatalogReg.IsMatch(firstChar)
                            ? firstChar
                            : SpecialDisplayCatalog;
                    }
                    else
                    {
                        DisplayCatalog = SpecialDisplayCatalog;
                    }
                }
                catch (Exception e)
                {
                    Logger.WriteLineError($"changed display name and  PinYinConverter error:{e}");
                    // If conversion fails, the raw name stands in as the sort name and the catalog
                    // falls back to "#".
                    _displayPinYinName = _displayName;
                    DisplayCatalog = SpecialDisplayCatalog;
                }
                // Notification fires on every assignment, even when the name is unchanged, because
                // there is no equality check.
                OnPropertyChanged(() => DisplayName);
            }
        }

        public string DisplayPinYinName => _displayPinYinName;

        public string DisplayCatalog
        {
            get => _displayCatalog;
            protected set
            {
                _displayCatalog = value;
                OnPropertyChanged(() => DisplayCatalog);
            }
        }

        public string Id => Address.Id;

        /// <summary>
        /// Returns null when Address is null.
        /// </summary>
        public string Name => Address?.DisplayName;
        public T Address { get; }

        private bool _checked;

        public bool Checked
        {
            get => _checked;
            set
            {
                // Only setting true is gated: if a check function was supplied and returns false,
                // the value stays unchanged and no notification fires; unchecking always succeeds.
                if (value && _checkFunc != null && _checkFunc.Invoke() == false) return;
                _checked = value;
                OnPropertyChanged(() => Checked);
            }
        }

        public ICommand CheckedCommand { get; }
        public ICommand UnCheckedCommand { get; }

        public bool HasBeenAdded { set; get; }

        public bool HasGroup { set; get; }

        protected AddressViewModelBase(T address, Func<bool> checkFunc=null)
        {
            _checkFunc = checkFunc;
            Address = address;
            // The touch handler comes from the subclass through the abstract
            // OnTouchCommandExecute, and the button label is empty.
            TouchCommand = new ButtonCommand(OnTouchCommandExecute, "");
            CheckedCommand = new RelayCommand(OnCheckedCommandExecute);
            UnCheckedCommand = new RelayCommand(() => Checked = false);
        }

        private void OnCheckedCommandExecute()
        {
            Checked = !Checked;
        }

        public IAddress GetAddress()
        {
            return Address;
        }
    }
}
