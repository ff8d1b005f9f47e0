/*
 * Wraps a stored record as a selectable filter option. The base class copies the record's Id,
 * keeps a selection flag that starts true, and raises SelectedChanged only when that flag actually
 * changes. Each subclass picks the record field shown as Description: organization display name,
 * terminal display name, positive text, hospital name or user name.
 */
#region using

using System;
using Alsaren.IUS.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;

#endregion

namespace Alsaren.vCloud.Common.Client.Common.Models
{
    public abstract class FilterOption<T> : IFilterOption where T : ILocalDbStorage
    {
        /// <summary>
        /// Starts true, so a new option is selected, and setting IsSelected to true raises no event
        /// until it has first been set to false.
        /// </summary>
        private bool _isSelected = true;

        protected T Data;

        protected FilterOption(T data)
        {
            Data = data;
            // Id is copied once from Data, so setting Id later leaves Data unchanged; a null data
            // argument throws here.
            Id = Data.Id;
        }

        public event EventHandler SelectedChanged;

        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                if (_isSelected != value)
                {
                    _isSelected = value;
                    OnSelectedChanged();
                }
            }
        }

        public string Id { get; set; }

        public abstract string Description { get; }

        private void OnSelectedChanged()
        {
            SelectedChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    public class OrgainzationOption : FilterOption<OrganizationInfo>
    {
        public OrgainzationOption(OrganizationInfo data) : base(data)
        {
        }

        public override string Description => Data.DisplayName;
    }

    public class TerminalOption : FilterOption<TerminalInfo>
    {
        public TerminalOption(TerminalInfo data) : base(data)
        {
        }

        public override string Description => Data.TerminalDisplayName;
    }

    public class PositiveOption : FilterOption<PositiveInfo>
    {
        public PositiveOption(PositiveInfo data) : base(data)
        {
        }

        public override string Description => Data.Positive;
    }

    public class HospitalOption : FilterOption<HospitalInfo>
    {
        public HospitalOption(HospitalInfo data) : base(data)
        {
        }

        public override string Description => Data.Name;
    }

    public class DoctorOption : FilterOption<UserProfile>
    {
        public DoctorOption(UserProfile data) : base(data)
        {
        }

        public override string Description => Data.UserName;
    }
}
