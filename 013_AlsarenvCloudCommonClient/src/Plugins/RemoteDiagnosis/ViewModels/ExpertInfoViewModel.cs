/*
 * Holds an expert's id and name for binding. Setting IsNotCanSelect adds or strips a translated
 * "UnassignedShift" suffix on ExpertName, and each of those changes raises ExpertName's change
 * notification through its setter. ShowExperName and WeekdayInfos are plain properties that raise
 * no notifications.
 */
using System.Collections.Generic;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Plugins.Account.ViewModels;

namespace Alsaren.vCloud.Common.Client.Plugins.RemoteDiagnosis.ViewModels
{
    public class ExpertInfoViewModel : ViewModel
    {
        private string _expertName;

        private bool _isNotCanSelect;

        public string ExpertId { get; set; }

        public string ExpertName
        {
            get => _expertName;
            set
            {
                _expertName = value;
                OnPropertyChanged(() => ExpertName);
            }
        }

        public string ShowExperName { get; set; }

        public List<WeekdayInfo> WeekdayInfos { get; set; }

        public bool IsNotCanSelect
        {
            get => _isNotCanSelect;
            set
            {
                _isNotCanSelect = value;
                if (_isNotCanSelect)
                {
                    // The Contains check keeps the suffix from being added twice when the flag is
                    // set true repeatedly. ExpertName must be non-null here, or Contains throws.
                    if (!ExpertName.Contains(TranslateHelper.Translate("UnassignedShift")))
                    {
                        ExpertName += TranslateHelper.Translate("UnassignedShift");
                    }
                }
                else
                {
                    if (ExpertName.Contains(TranslateHelper.Translate("UnassignedShift")))
                    {
                        // Replace removes every occurrence of the suffix, and Trim drops the
                        // whitespace left around it.
                        ExpertName = ExpertName.Replace(TranslateHelper.Translate("UnassignedShift"), "").Trim();
                    }
                }
                OnPropertyChanged(() => IsNotCanSelect);
            }
        }

        public ExpertInfoViewModel(string id, string name)
        {
            ExpertId = id;
            ExpertName = name;
        }

    }
}
