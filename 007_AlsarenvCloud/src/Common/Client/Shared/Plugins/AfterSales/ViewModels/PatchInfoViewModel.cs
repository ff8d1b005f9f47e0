/*
 * Wraps a PatchInfo for display and editing. The constructor fills the display properties from the
 * patch. The setters of AppVersion, PatchDescription, Name and OsVersion write each change back
 * into the patch's MinVersion, Description, PatchName and MaxVersion. CreateTime, Size and
 * IsSonopost live on the view model only.
 */
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Utilities;
using System;

namespace Alsaren.vCloud.Common.Client.Plugins.AfterSales.ViewModels
{
    public class PatchInfoViewModel : ViewModel
    {
        /// <summary>
        /// Shown as the app version but stored in Patch.MinVersion.
        /// </summary>
        private string _appVersion;
        private DateTime _createTime;
        private string _patchDescription;
        private string _name;
        /// <summary>
        /// Shown as the OS version but stored in Patch.MaxVersion.
        /// </summary>
        private string _osVersion;
        private string _size;
        private bool _isSonopost;

        public PatchInfo Patch { get; }
        public string AppVersion
        {
            get
            {
                return _appVersion;
            }

            set
            {
                if (_appVersion != value)
                {
                    _appVersion = value;
                    // Every accepted change is copied to the patch, including display text such as
                    // the translated NotLimited label or the "-" set by the constructor.
                    Patch.MinVersion = value;
                    OnPropertyChanged(() => AppVersion);
                }
            }
        }

        public DateTime CreateTime
        {
            get
            {
                return _createTime;
            }

            set
            {
                if (_createTime != value)
                {
                    _createTime = value;
                    OnPropertyChanged(() => CreateTime);
                }
            }
        }

        public string PatchDescription
        {
            get
            {
                return _patchDescription;
            }

            set
            {
                if (_patchDescription != value)
                {
                    _patchDescription = value;
                    Patch.Description = value;
                    OnPropertyChanged(() => PatchDescription);
                }
            }
        }

        public string Name
        {
            get
            {
                return _name;
            }

            set
            {
                if (_name != value)
                {
                    _name = value;
                    Patch.PatchName = value;
                    OnPropertyChanged(() => Name);
                }
            }
        }

        public string OsVersion
        {
            get
            {
                return _osVersion;
            }

            set
            {
                if (_osVersion != value)
                {
                    _osVersion = value;
                    Patch.MaxVersion = value;
                    OnPropertyChanged(() => OsVersion);
                }
            }
        }

        /// <summary>
        /// Holds display text only, and Patch.Size is never changed here.
        /// </summary>
        public string Size
        {
            get
            {
                return _size;
            }

            set
            {
                if (_size != value)
                {
                    _size = value;
                    OnPropertyChanged(() => Size);
                }

            }
        }
        public bool IsSonopost
        {
            get
            {
                return _isSonopost;
            }

            set
            {
                if (_isSonopost != value)
                {
                    _isSonopost = value;
                    OnPropertyChanged(() => _isSonopost, () => IsSonopostStr);
                }
            }
        }
        /// <summary>
        /// A translated label chosen from IsSonopost, announced alongside it whenever IsSonopost
        /// changes.
        /// </summary>
        public string IsSonopostStr => IsSonopost ? TranslateHelper.Translate("Sonopost") : TranslateHelper.Translate("Terminal");

        public PatchInfoViewModel(PatchInfo patch)
        {
            Patch = patch;
            // A null or empty minimum shows the translated NotLimited label, and the setter then
            // also writes that label into Patch.MinVersion.
            AppVersion = string.IsNullOrEmpty(Patch.MinVersion) ? TranslateHelper.Translate("NotLimited") : Patch.MinVersion;
            // Converted to local time for display; the patch's own CreateTime is not changed.
            CreateTime = Patch.CreateTime.ToLocalTime();
            PatchDescription = Patch.Description;
            Name = Patch.PatchName;
            // As with AppVersion, a null or empty maximum becomes the translated NotLimited label,
            // which the setter also writes into Patch.MaxVersion.
            OsVersion = string.IsNullOrEmpty(Patch.MaxVersion) ? TranslateHelper.Translate("NotLimited") : Patch.MaxVersion;
            // Converts bytes to megabytes with two decimals. For example, 5,242,880 bytes gives
            // 5242880 / 1024 / 1024 = 5.00MB.
            Size = $"{((Patch.Size / 1024.0) / 1024.0):F2}MB";
            IsSonopost = Patch.IsSonopost;
            // Sonopost patches show "-" for both versions. Through the setters, this also
            // overwrites Patch.MinVersion and Patch.MaxVersion with "-".
            if (IsSonopost)
            {
                AppVersion = "-";
                OsVersion = "-";
            }
        }
    }
}
