/*
 * Holds an expert's identifiers, names and hospital along with a selection flag, and raises
 * OnSelectionChanged with the new value each time that flag changes.
 */
using System;

namespace Alsaren.vCloud.Common.Client.Managers.vCloudClient
{
    public class ExpertDetail

    {
        private bool _isSelected;

        public string Id { get; set; }
        public string Name { get; set; }
        public string FullName { get; set; }
        public string HospitalId { get; set; }

        public bool IsSelect
        {
            get => _isSelected;
            set
            {
                // Comparing first means that assigning the current value again leaves the field
                // alone and raises no event.
                if (value != _isSelected)
                {
                    _isSelected = value;
                    OnSelectionChanged?.Invoke(this, value);
                }
            }
        }

        public event EventHandler<bool> OnSelectionChanged;

    }
}
