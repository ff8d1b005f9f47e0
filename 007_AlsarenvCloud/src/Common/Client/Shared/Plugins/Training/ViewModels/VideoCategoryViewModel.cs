/*
 * Selectable video category entry that takes the category's id and name. Its click command reports
 * the id through the Selected delegate and does not change IsSelected itself.
 */
using System;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Training.Models;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Training.ViewModels
{
    public class VideoCategoryViewModel : ViewModel
    {
        private bool _isSelected;

        /// <summary>
        /// Selected is a public delegate field, not an event, so any holder can assign or invoke
        /// it; the ?. call skips it when nothing is attached.
        /// </summary>
        public EventHandler<string> Selected;

        public string Id { get; }

        public ButtonCommand ClickCommand { get; }

        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                if (value != _isSelected)
                {
                    _isSelected = value;
                    OnPropertyChanged(() => IsSelected);
                }
            }
        }

        public VideoCategoryViewModel(VideoCategory videoCategory, bool isSelected)
        {
            Id = videoCategory.Id;
            Description = videoCategory.Name;
            // Set through the field, so the initial selection raises no property-change
            // notification.
            _isSelected = isSelected;

            ClickCommand = new ButtonCommand(ClickVideoCategory, "");
        }

        protected void ClickVideoCategory(object obj)
        {
            Selected?.Invoke(this, Id);
        }
    }
}
