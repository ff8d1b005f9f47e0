/*
 * A setting option that can save its value, revert to the saved value, update the saved value and
 * auto-save.
 */
using Alsaren.IUS.Common.Client.Interfaces;
using System;
namespace Alsaren.vCloud.Common.Client.Shared.Plugins.System.ViewModels
{
    public interface ISettingOptionViewModel : IViewModel, IDisposable
    {
        bool AutoSave { get; set; }

        void SaveValue();

        void SetToSavedValue();

        void UpdateSavedValue();
    }
}
