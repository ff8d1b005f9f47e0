/*
 * Mirrors a text section into ReportTemplateInfo as an entry keyed by section type and index. When
 * the section is enabled, the entry is created if missing and given the name, or null when the
 * name is hidden. When the section is disabled, matching entries are removed.
 */
using System.Linq;
using Alsaren.vCloud.Common.Client.Shared.Managers.ReportTemplate.Sections;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.ReportTemplate.ViewModels
{
    class TextSectionViewModel : SectionViewModelBase
    {

        public string TextSectionNotes { get; }
        public string Content { get; set; }

        public TextSectionViewModel(ReportTemplateInfo reportTemplateInfo, string name, int index, string sectionNotes, ReportSectionType reportSectionType)
            : base(name, index, reportTemplateInfo, reportSectionType)
        {
            TextSectionNotes = sectionNotes;
            // Writes the initial state at once, because the base constructor sets fields without
            // any write-back.
            UpdateTemplateInfo();
        }

        protected override void UpdateTemplateInfo()
        {
            if (IsEnabled)
            {
                // Matches on both type and index, whereas the base Update matches on type only.
                var reportSection = ReportTemplateInfo.Sections.FirstOrDefault(s => s.SectionType == SectionType && s.Index == Index);
                if (reportSection == null)
                {
                    reportSection = new ReportSection()
                    {
                        DisplayType = DisplayType.Text,
                        Index = Index,
                        Name = Name,
                        SectionType = SectionType
                    };
                    ReportTemplateInfo.Sections.Add(reportSection);
                }
                reportSection.Name = Name;
                // Update reads a null name back as a hidden name and restores DefaultName.
                if (!IsShowName)
                    reportSection.Name = null;
            }
            else
                ReportTemplateInfo.Sections.RemoveAll(t => t.SectionType == SectionType && t.Index == Index);
        }
    }
}
