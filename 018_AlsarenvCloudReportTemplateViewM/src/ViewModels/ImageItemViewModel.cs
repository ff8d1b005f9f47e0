/*
 * Holds the bindable state of one image entry: its bytes, display index, exam-data index and
 * visibility flags for index, operation panel and skip-to-image controls. Every notifying setter
 * raises change notification only when the new value differs from the stored one. Name is a plain
 * auto-property and raises no notification.
 */
using Alsaren.IUS.Common.Client.ViewModels;

namespace Alsaren.vCloud.ReportTemplate.ViewModel.ViewModels
{
    public  class ImageItemViewModel : Alsaren.IUS.Common.Client.ViewModels.ViewModel
    {
        private byte[] _imageBytes;
        private int _index;
        private bool _isImageListIndexVisible;
        private bool _isOperationPanelVisible;
        private bool _isSkipToImageVisible;
        /// <summary>
        /// Backing field for ExamDataIndex, but public. Writing it directly bypasses the
        /// notifications for both ExamDataIndex and IsExamDataIndexVisible.
        /// </summary>
        public int _examDataIndex;

        /// <summary>
        /// Compares array references, not contents. Assigning a new array with the same bytes still
        /// raises notification.
        /// </summary>
        public byte[] ImageBytes
        {
            get => _imageBytes;
            set
            {
                if (_imageBytes != value)
                {
                    _imageBytes = value;
                    OnPropertyChanged(() => ImageBytes);
                }
            }
        }

        public string Name { get; set; }

        public int Index
        {
            get { return _index; }
            set
            {
                if (_index != value)
                {
                    _index = value;
                    OnPropertyChanged(() => Index);
                }
            }
        }

        public bool IsImageListIndexVisible
        {
            get { return _isImageListIndexVisible; }
            set
            {
                if (_isImageListIndexVisible != value)
                {
                    _isImageListIndexVisible = value;
                    OnPropertyChanged(() => IsImageListIndexVisible);
                }
            }
        }

        /// <summary>
        /// Also notifies IsExamDataIndexVisible, because that property is derived from this one and
        /// bindings would otherwise keep the old visibility.
        /// </summary>
        public int ExamDataIndex
        {
            get { return _examDataIndex; }
            set
            {
                if (_examDataIndex != value)
                {
                    _examDataIndex = value;
                    OnPropertyChanged(nameof(ExamDataIndex));
                    OnPropertyChanged(() => IsExamDataIndexVisible);
                }
            }
        }

        /// <summary>
        /// Zero hides the exam-data index. Any other value, negative included, shows it.
        /// </summary>
        public bool IsExamDataIndexVisible => ExamDataIndex != 0;

        public bool IsOperationPanelVisible
        {
            get { return _isOperationPanelVisible; }
            set
            {
                if (_isOperationPanelVisible != value)
                {
                    _isOperationPanelVisible = value;
                    OnPropertyChanged(() => IsOperationPanelVisible);
                }
            }
        }

        public bool IsSkipToImageVisible
        {
            get { return _isSkipToImageVisible; }
            set
            {
                if (_isSkipToImageVisible != value)
                {
                    _isSkipToImageVisible = value;
                    OnPropertyChanged(() => IsSkipToImageVisible);
                }
            }
        }
    }
}
