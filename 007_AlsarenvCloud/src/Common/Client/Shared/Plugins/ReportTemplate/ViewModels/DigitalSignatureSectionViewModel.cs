/*
 * Lists digital signature images for a report template and writes the chosen one back into the
 * template. The list always starts with two fixed translated entries, followed by every signature
 * returned by the report template manager. Changing SelectedItem raises a property change and
 * calls UpdateReportTemplateInfo. UpdateTemplateInfo then either removes the DigitalSignature
 * section or stores the selected item's name in it. AddToItemsSource brings in a new image from
 * disk, and Update reloads the selection from another template while IsReportTemplateInfoUpdated
 * is raised.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows.Input;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Shared.Common.Commands;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Shared.Managers.ReportTemplate.Sections;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.ReportTemplate.ViewModels
{
    public class DigitalSignatureSectionViewModel : SectionViewModelBase
    {
        private readonly IReportTemplateManager _reportTemplateManager;
        private DigitalSignatureItemViewModel _selectedItem;

        public ObservableCollection<DigitalSignatureItemViewModel> ItemsSource { get; }

        /// <summary>
        /// Setting a different item notifies bindings and pushes the selection into the template,
        /// so even programmatic selection, as in the constructor or OnDelete, updates the template.
        /// </summary>
        public DigitalSignatureItemViewModel SelectedItem
        {
            get => _selectedItem;
            set
            {
                if (value != _selectedItem)
                {
                    _selectedItem = value;
                    OnPropertyChanged(() => SelectedItem);
                    UpdateReportTemplateInfo();
                }
            }
        }

        public ICommand DeleteCommand { get; private set; }

        public DigitalSignatureSectionViewModel(int index, ReportTemplateInfo reportTemplateInfo)
            :base(string.Empty, index, reportTemplateInfo, ReportSectionType.DigitalSignature)
        {
            _reportTemplateManager = AppManager.Instance.GetManager<IReportTemplateManager>();

            ItemsSource = new ObservableCollection<DigitalSignatureItemViewModel>
            {
                new DigitalSignatureItemViewModel(TranslateHelper.Translate("NoDigitalSignature"), false),
                new DigitalSignatureItemViewModel(TranslateHelper.Translate("SelectDigitalSignature"), false)
            };
            // Stored signatures must be loaded before the initial selection below, so they sit
            // after the two fixed entries in the list.
            LoadImageSources();

            // The first fixed entry is selected at construction, which already runs the template
            // update once.
            SelectedItem = ItemsSource.FirstOrDefault();

            DeleteCommand = new RelayCommand(OnDelete);
        }

        /// <summary>
        /// An empty or null path is ignored. Otherwise the file is read, saved as a signature under
        /// the given name and selected.
        /// </summary>
        public void AddToItemsSource(string name, string fullPath)
        {
            if (string.IsNullOrEmpty(fullPath))
            {
                return;
            }

            // The extension keeps its dot: "C:\sig\stamp.png" gives a last '.' at 11, so the
            // substring is ".png". The path must contain a '.', because -1 here makes Substring
            // throw. File.ReadAllBytes throws if the file cannot be read.
            var extensionStart = fullPath.LastIndexOf('.');
            var fileExtension = fullPath.Substring(extensionStart, fullPath.Length - extensionStart);
            var digitalSignatureImage = new DigitalSignatureImage
            {
                Id = name,
                ImageBytes = File.ReadAllBytes(fullPath),
                FileExtension = fileExtension
            };

            var itemVm = new DigitalSignatureItemViewModel(digitalSignatureImage, true);
            // Names act as keys. An item with the same name is deleted and removed before the new
            // one is saved and appended, so the list never holds two entries with that name.
            var existingItem = ItemsSource.FirstOrDefault(s => s.Name == name);
            if (existingItem != null)
            {
                existingItem.Delete();
                ItemsSource.Remove(existingItem);
            }
            itemVm.Save();
            ItemsSource.Add(itemVm);
            // Selecting after Add ensures the selected item is already in ItemsSource when the
            // template is updated.
            SelectedItem = itemVm;
        }

        private void OnDelete(object args)
        {
            // Command arguments that are not signature items are ignored.
            if (!(args is DigitalSignatureItemViewModel itemVm)) return;

            // The selection moves to the first entry before removal, so SelectedItem never points
            // at an item that has left the list, and the template stops naming it.
            if (SelectedItem == itemVm)
            {
                SelectedItem = ItemsSource.FirstOrDefault();
            }
            itemVm.Delete();
            ItemsSource.Remove(itemVm);
        }

        private void LoadImageSources()
        {
            var sources = _reportTemplateManager.GetAllDigitalSignatures();
            foreach (var item in sources)
            {
                ItemsSource.Add(new DigitalSignatureItemViewModel(item, true));
            }
        }

        /// <summary>
        /// The flag is raised for the whole reload and lowered at the end. Index is copied only
        /// when the template has a DigitalSignature section.
        /// </summary>
        public override void Update(ReportTemplateInfo reportTemplateInfo)
        {
            IsReportTemplateInfoUpdated = true;

            ReportTemplateInfo = reportTemplateInfo;
            var digitalSignatureInfo = reportTemplateInfo.Sections.FirstOrDefault(s => s.SectionType == ReportSectionType.DigitalSignature) as DigitalSignatureSection;
            if (digitalSignatureInfo == null)
            {
                SelectedItem = ItemsSource.FirstOrDefault();
            }
            else
            {
                // If no item has the stored name, the first entry ("no signature") is selected
                // instead.
                SelectedItem = ItemsSource.FirstOrDefault(s => s.Name == digitalSignatureInfo.DigitalSignatue)
                    ?? ItemsSource.FirstOrDefault();
                Index = digitalSignatureInfo.Index;
            }

            IsReportTemplateInfoUpdated = false;
        }

        /// <summary>
        /// A selection without image bytes removes every DigitalSignature section. Otherwise one
        /// section is found or created, and it records the signature by name.
        /// </summary>
        protected override void UpdateTemplateInfo()
        {
            if (SelectedItem.ImageBytes == null)
            {
                ReportTemplateInfo.Sections.RemoveAll(s => s.SectionType == ReportSectionType.DigitalSignature);
            }
            else
            {
                var digitalSignatureInfo = ReportTemplateInfo.Sections.FirstOrDefault(s => s.SectionType == ReportSectionType.DigitalSignature) as DigitalSignatureSection;
                if (digitalSignatureInfo == null)
                {
                    // Index is taken only when the section is created. An existing section keeps
                    // its own index, and only the name is overwritten.
                    digitalSignatureInfo = new DigitalSignatureSection()
                    {
                        Index = Index
                    };
                    ReportTemplateInfo.Sections.Add(digitalSignatureInfo);
                }

                digitalSignatureInfo.DigitalSignatue = SelectedItem.Name;
            }
        }
    }
}
