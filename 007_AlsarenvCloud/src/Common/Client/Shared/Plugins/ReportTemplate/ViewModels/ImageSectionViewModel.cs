/*
 * Keeps one image-display section of a given section type in the report template in step with this
 * view model. The constructor calls UpdateTemplateInfo right away, so the template reflects the
 * initial state at once.
 */
using System.Collections.Generic;
using System.Linq;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Report;
using Alsaren.vCloud.Common.Client.Shared.Managers.ReportTemplate.Sections;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.ReportTemplate.ViewModels
{
    public class ImageSectionViewModel : SectionViewModelBase
    {
        public List<ImageInfo> Images { get; }

        public string ImageSectionNotes { get; }

        public ImageSectionViewModel(ReportTemplateInfo reportTemplateInfo, string name, int index, string imageSectionNotes, ReportSectionType sectionType)
            :base(name, index, reportTemplateInfo, sectionType)
        {
            Images = new List<ImageInfo>();
            ImageSectionNotes = imageSectionNotes;
            UpdateTemplateInfo();
        }

        protected override void UpdateTemplateInfo()
        {
            if (IsEnabled)
            {
                // Sections are looked up by type, so each section type has at most one section
                // here. A new one is created with the current Index, and only on creation.
                var sectionInfo = ReportTemplateInfo.Sections.FirstOrDefault(s => s.SectionType == SectionType);
                if (sectionInfo == null)
                {
                    sectionInfo = new ReportSection
                    {
                        DisplayType = DisplayType.Image,
                        Index = Index,
                        Name = Name,
                        SectionType = SectionType
                    };
                    ReportTemplateInfo.Sections.Add(sectionInfo);
                }
                // The name is rewritten on every call and set to null when the name is hidden, so
                // the stored name tracks IsShowName.
                sectionInfo.Name = Name;
                if (!IsShowName)
                {
                    sectionInfo.Name = null;
                }
            }
            else
            {
                // Disabling removes all sections of this type, not only the first.
                ReportTemplateInfo.Sections.RemoveAll(t => t.SectionType == SectionType);
            }
        }
    }
}
