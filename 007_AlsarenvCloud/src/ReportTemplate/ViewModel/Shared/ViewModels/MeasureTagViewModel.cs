/*
 * Bindable wrapper around a MeasureTag for a tree of selectable measure tags, with a Children
 * array for nesting and a checked state that raises change notification. The static
 * MeasureTagComparer treats two wrappers as equal when they are the same runtime type and their
 * MeasureTag values are equal, so collections can dedupe or look up wrappers by tag.
 */
using System.Collections.Generic;
using Alsaren.IUS.Common.Client;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Report.Shared.Interfaces;
using Alsaren.vCloud.Report.Shared.Models;

namespace Alsaren.vCloud.ReportTemplate.ViewModel.ViewModels
{
    public class MeasureTagViewModel : Alsaren.IUS.Common.Client.ViewModels.ViewModel
    {
        private bool _isSelected;
        private bool _isChecked;

        /// <summary>
        /// The parameterless form starts with a new empty MeasureTag, so MeasureTag is non-null
        /// unless it is later set to null.
        /// </summary>
        public MeasureTagViewModel()
        {
            MeasureTag = new MeasureTag();
        }

        public MeasureTagViewModel(MeasureTag measureTag)
        {
            MeasureTag = measureTag;
        }

        public MeasureTagViewModel[] Children { get; set; }

        public MeasureTag MeasureTag { get; set; }

        public MeasureXmlData MeasureXmlData { get; set; }

        public bool IsChecked
        {
            get => _isChecked;
            set
            {
                if (_isChecked == value) return;
                _isChecked = value;
                OnPropertyChanged(() => IsChecked);
            }
        }

        public static IEqualityComparer<MeasureTagViewModel> MeasureTagComparer { get; } = new MeasureTagEqualityComparer();
        private sealed class MeasureTagEqualityComparer : IEqualityComparer<MeasureTagViewModel>
        {
            public bool Equals(MeasureTagViewModel x, MeasureTagViewModel y)
            {
                if (ReferenceEquals(x, y)) return true;
                if (ReferenceEquals(x, null)) return false;
                if (ReferenceEquals(y, null)) return false;
                // A subclass instance never equals a base instance, even when both wrap the same
                // tag.
                if (x.GetType() != y.GetType()) return false;
                // Resolves to the static object.Equals, which returns true for two null tags and
                // otherwise uses MeasureTag's own Equals.
                return Equals(x.MeasureTag, y.MeasureTag);
            }

            public int GetHashCode(MeasureTagViewModel obj)
            {
                // A null tag hashes to 0, consistent with two null-tag wrappers comparing equal.
                return obj.MeasureTag != null ? obj.MeasureTag.GetHashCode() : 0;
            }
        }

        public override string ToString()
        {
            // List and tree controls that fall back to ToString display Description.
            return Description;
        }
    }
}
