/*
 * Keeps one report section's index, name, name visibility and enabled state in step with a shared
 * ReportTemplateInfo, in both directions. Update copies a template entry into the properties while
 * a flag blocks writing back. Otherwise, changes to Name, IsShowName or IsEnabled go through
 * UpdateReportTemplateInfo, which calls the subclass's UpdateTemplateInfo and raises
 * ReportTemplateInfoUpdated. MoveUp and MoveDown reorder the page's Sections list and swap index
 * values in the template so that both orders match.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using Alsaren.vCloud.Common.Client.Shared.Common.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.ReportTemplate.Sections;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.ReportTemplate.ViewModels
{
    public abstract class SectionViewModelBase : ViewModel, IDisposable
    {
        /// <summary>
        /// Raised after each write-back to the template and after each move.
        /// </summary>
        public event EventHandler ReportTemplateInfoUpdated;

        /// <summary>
        /// While true, UpdateReportTemplateInfo does nothing, so that loading from the template in
        /// Update does not write back into it.
        /// </summary>
        public bool IsReportTemplateInfoUpdated { get; set; } = false;
        /// <summary>
        /// Name that Update falls back to when the template entry has no name.
        /// </summary>
        protected string DefaultName { get; set; }
        public ReportSectionType SectionType { get; set; }
        private readonly IUIManager _uiManager;
        private int _index;
        public int Index
        {
            get => _index;
            set
            {
                if (_index != value)
                {
                    _index = value;
                    OnPropertyChanged(() => Index);
                }
            }
        }
        private string _name;
        public string Name
        {
            get => _name;
            set
            {
                // Null or empty names are ignored, so this setter never clears Name.
                if (string.IsNullOrEmpty(value))
                    return;
                if (_name != value)
                {
                    _name = value;
                    OnPropertyChanged(() => Name);
                    UpdateReportTemplateInfo();
                }
            }
        }
        private bool _isShowName;
        public bool IsShowName
        {
            get => _isShowName;
            set
            {
                if (_isShowName != value)
                {
                    _isShowName = value;
                    OnPropertyChanged(() => IsShowName);
                    UpdateReportTemplateInfo();
                }
            }
        }

        public ButtonCommand MoveUpCommand { get; }

        public ButtonCommand MoveDownCommand { get; }

        protected ReportTemplateInfo ReportTemplateInfo { get; set; }

        /// <summary>
        /// Writes this section's current state into ReportTemplateInfo. Each section type supplies
        /// its own version.
        /// </summary>
        protected abstract void UpdateTemplateInfo();

        protected SectionViewModelBase(string name, int index, ReportTemplateInfo reportTemplateInfo, ReportSectionType reportSectionType) : base()
        {
            SectionType = reportSectionType;
            DefaultName = name;
            _uiManager = AppManager.Instance.GetManager<IUIManager>();
            ReportTemplateInfo = reportTemplateInfo;
            _name = name;
            _index = index;
            _isShowName = true;
            MoveUpCommand = new ButtonCommand(MoveUp, nameof(MoveUp));
            MoveDownCommand = new ButtonCommand(MoveDown, nameof(MoveDown));
        }

        public virtual void Update(ReportTemplateInfo reportTemplateInfo)
        {
            IsReportTemplateInfoUpdated = true;
            ReportTemplateInfo = reportTemplateInfo;
            // Matches on section type only and takes the first entry of that type.
            var section = ReportTemplateInfo.Sections.FirstOrDefault(s => s.SectionType == SectionType);
            if (section != null)
            {
                Index = section.Index;
                // This assignment fires OnIsEnabledChanged, but its write-back is skipped because
                // the flag is set.
                IsEnabled = true;
                // An entry with no name means the name is hidden, so the default name is shown
                // with IsShowName off.
                if (string.IsNullOrEmpty(section.Name))
                {
                    Name = DefaultName;
                    IsShowName = false;
                }
                else
                {
                    Name = section.Name;
                    IsShowName = true;
                }
            }
            else
                IsEnabled = false;
            IsReportTemplateInfoUpdated = false;
        }

        /// <summary>
        /// Enabling or disabling the section writes that change into the template.
        /// </summary>
        protected override void OnIsEnabledChanged()
        {
            base.OnIsEnabledChanged();
            UpdateReportTemplateInfo();
        }

        /// <summary>
        /// Expects the page view model as the command argument; any other argument does nothing.
        /// </summary>
        private void MoveDown(object args)
        {
            if (args is ReportTemplatePageViewModel pageViewModel)
            {
                if (Index == pageViewModel.Sections.Count - 1)
                    _uiManager.ShowMessageBox("Warning", "AlreadyLastChannel");
                else
                {
                    // Swaps places with the neighbour. For example, moving Index 2 down gives the
                    // neighbour index 2 and this section index 3.
                    var nextSection = pageViewModel.Sections.FirstOrDefault(s => s.Index == Index + 1);
                    if (nextSection != null)
                        nextSection.Index = Index;
                    // Relies on each section's list position matching its Index, so this removes
                    // this view model before it is reinserted one slot lower.
                    pageViewModel.Sections.RemoveAt(Index);
                    UpdateReportSectionInfoIndex(Index, Index + 1);
                    Index++;
                    pageViewModel.Sections.Insert(Index, this);
                    // Raised directly rather than through UpdateReportTemplateInfo, so it fires
                    // even while IsReportTemplateInfoUpdated is set.
                    ReportTemplateInfoUpdated?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Swaps the Index of the template entries at the two positions. For example, with old 2
        /// and new 3, the entry at 2 becomes 3 and the entry at 3 becomes 2. An entry that is not
        /// found is skipped.
        /// </summary>
        private void UpdateReportSectionInfoIndex(int oldIndex, int newIndex)
        {
            // Both entries are found before either is changed; otherwise the second lookup would
            // find the entry that was just moved.
            var oldSectionInfo = ReportTemplateInfo.Sections.FirstOrDefault(s => s.Index == oldIndex);
            var newSectionInfo = ReportTemplateInfo.Sections.FirstOrDefault(s => s.Index == newIndex);
            if (oldSectionInfo != null)
                oldSectionInfo.Index = newIndex;
            if (newSectionInfo != null)
                newSectionInfo.Index = oldIndex;
        }

        private void MoveUp(object args)
        {
            if (args is ReportTemplatePageViewModel pageViewModel)
            {
                // Index 1 is treated as the top, so a section at 1 is not moved up.
                if (Index == 1)
                    _uiManager.ShowMessageBox("Warning", "AlreadyFirstChannel");
                else
                {
                    // Mirrors MoveDown, using the neighbour at Index - 1.
                    var prevSection = pageViewModel.Sections.FirstOrDefault(s => s.Index == Index - 1);
                    if (prevSection != null)
                    prevSection.Index = Index;
                    pageViewModel.Sections.RemoveAt(Index);
                    UpdateReportSectionInfoIndex(Index, Index - 1);
                    Index--;
                    pageViewModel.Sections.Insert(Index, this);
                    ReportTemplateInfoUpdated?.Invoke(this, EventArgs.Empty);
                }
            }
        }
        public void UpdateReportTemplateInfo()
        {
            if (IsReportTemplateInfoUpdated)
                return;
            UpdateTemplateInfo();
            ReportTemplateInfoUpdated?.Invoke(this, EventArgs.Empty);
        }
    }
}
