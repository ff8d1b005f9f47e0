/*
 * Bindable item for one image in a list, holding its bytes, name, index and a flag for showing the
 * index. Each setter except Name raises PropertyChanged only when the value differs. For
 * ImageBytes that test compares array references, so assigning a new array with identical contents
 * still notifies.
 */
using Alsaren.IUS.Common.Client.ViewModels;

namespace Alsaren.vCloud.ReportTemplate.ViewModel.Shared.ViewModels
{
    public class ImageItemViewModel : ViewModel
    {
        private byte[] _imageBytes;
        private int _index;
        public bool _isImageListIndexVisible;
        public byte[] ImageBytes
        {
            get => _imageBytes;
            set
            {
                if (_imageBytes == value) return;
                _imageBytes = value;
                OnPropertyChanged(() => ImageBytes);
            }
        }

        public string Name { get; set; }

        public int Index
        {
            get => _index;
            set
            {
                if (_index == value) return;
                _index = value;
                OnPropertyChanged(() => Index);
            }
        }

        public bool IsImageListIndexVisible
        {
            get => _isImageListIndexVisible;
            set
            {
                if (_isImageListIndexVisible == value) return;
                _isImageListIndexVisible = value;
                OnPropertyChanged(() => IsImageListIndexVisible);
            }
        }
    }
}
