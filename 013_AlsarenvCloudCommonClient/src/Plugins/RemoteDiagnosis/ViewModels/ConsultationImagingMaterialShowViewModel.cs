/*
 * Shows one file material at a time from a list and steps through the list with wrap-around
 * Previous and Next commands. Entries are found by their Index values, so stepping assumes those
 * values run from 0 to Count-1, and both commands are hidden unless there are at least two
 * entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Plugins.RemoteDiagnosis.Interfaces;
using Alsaren.vCloud.Common.Client.Common.Models;

namespace Alsaren.vCloud.Common.Client.Plugins.RemoteDiagnosis.ViewModels
{
    public class ConsultationImagingMaterialShowViewModel : ModalPageViewModel, IConsultationImagingMaterialShowViewModel
    {
        #region Properties
        public List<ConsultationFileMaterial> ConsultationImagingMaterials { get; set; }
        private ConsultationFileMaterial _selectedImage;
        public ConsultationFileMaterial SelectedImage
        {
            get { return _selectedImage; }
            set
            {
                // Reference comparison, so a notification is raised only when a different object
                // is selected.
                if (value != _selectedImage)
                {
                    _selectedImage = value;
                    OnPropertyChanged(() => SelectedImage);
                }
            }
        }
        public ButtonCommand PreviousCommand { get; }
        public ButtonCommand NextCommand { get; }
        #endregion
        /// <param name="consultationImagingMaterials"></param>
        /// <param name="currentIndex">0-起始/1-起始 </param>
        public ConsultationImagingMaterialShowViewModel(List<ConsultationFileMaterial> consultationImagingMaterials, int currentIndex = 0)
        {
            ConsultationImagingMaterials = consultationImagingMaterials;
            // The start entry is matched on Index, not on list position. If no entry has
            // currentIndex, SelectedImage is null.
            SelectedImage = ConsultationImagingMaterials.FirstOrDefault(f => f.Index == currentIndex);
            // With zero or one entries, both stepping buttons are hidden.
            PreviousCommand = new ButtonCommand(OnPrevious, "") { IsVisible = consultationImagingMaterials.Count > 1 };
            NextCommand = new ButtonCommand(OnNext, "") { IsVisible = consultationImagingMaterials.Count > 1 };
        }

        private void OnPrevious(object obj)
        {
            // Stepping back from Index 0 wraps to Index Count-1. For example, with 3 entries,
            // Previous goes 0 → 2 → 1 → 0.
            if (SelectedImage.Index == 0)
            {
                SelectedImage = ConsultationImagingMaterials.FirstOrDefault(f => f.Index == ConsultationImagingMaterials.Count - 1);
            }
            else
                SelectedImage = ConsultationImagingMaterials.FirstOrDefault(f => f.Index == SelectedImage.Index - 1);
        }

        private void OnNext(object obj)
        {
            // From the last Index, Next wraps to the first list element by position rather than to
            // the entry whose Index is 0. With 3 entries, Next goes 0 → 1 → 2 → first element.
            if (SelectedImage.Index == ConsultationImagingMaterials.Count - 1)
            {
                SelectedImage = ConsultationImagingMaterials.FirstOrDefault();
            }
            else
                SelectedImage = ConsultationImagingMaterials.FirstOrDefault(f => f.Index == SelectedImage.Index + 1);
        }
    }
}
