/*
 * Setting option model with an auto-save flag and methods to save the value, revert to the saved
 * value, or update the saved value.
 */
using Alsaren.IUS.Common.Client.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.System.ViewModels
{
    public interface ISettingOptionViewModel : IViewModel
    {
        bool AutoSave { get; set; }
        void SaveValue();
        void SetToSavedValue();
        void UpdateSavedValue();
    }
}
