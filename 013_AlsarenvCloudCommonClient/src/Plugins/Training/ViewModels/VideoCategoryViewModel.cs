/*
 * Wraps one video category as a selectable list item. It copies the category id, puts its name
 * into Description and keeps the parent id. When ClickCommand fires, it raises Selected with
 * itself as the argument, so a listener can update selection across the categories.
 */
using System;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Plugins.Training.Models;

namespace Alsaren.vCloud.Common.Client.Plugins.Training.ViewModels {
    public class VideoCategoryViewModel : ViewModel {

        public string ParentId { get; }

        public string Id { get; }

        public ButtonCommand ClickCommand { get; }

        private bool _isSelected;

        public bool IsSelected {
            get => _isSelected;
            set {
                if (value != _isSelected) {
                    _isSelected = value;
                    OnPropertyChanged(() => IsSelected);
                }
            }
        }

        public EventHandler<VideoCategoryViewModel> Selected;

        public VideoCategoryViewModel(VideoCategory videoCategory, bool isSelected, string parentId) {
            ParentId = parentId;
            Id = videoCategory.Id;
            Description = videoCategory.Name;
            // The field is set directly, so no change notification is raised during construction.
            _isSelected = isSelected;
            ClickCommand = new ButtonCommand(ClickVideoCategory, "");
        }

        protected void ClickVideoCategory(object obj) {
            Selected?.Invoke(this, this);
        }
    }
}
