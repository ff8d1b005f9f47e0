/*
 * Wraps one exam image as a toggleable item and keeps its selection in two-way sync with a report
 * element value. The creator sets Name and ImageBytes and may then call SetImageElementValue to
 * bind either a single FileImageValue or an ImageListElementValue. A click runs ImageCommand,
 * which flips IsSelected. The setter writes the change into the element and raises
 * SelectedChanged. Element events instead recompute the flag from the element and raise only
 * PropertyChanged, with Name used as the key matched against each stored value's resolved name.
 */
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Report;
using Alsaren.vCloud.Report.Shared.Models;
using System;
using System.Linq;
using System.Windows.Input;
using Alsaren.IUS.Common.Args;
using Alsaren.IUS.Common.IO;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Report.Interfaces;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Report.ViewModels.Section
{
    public class ExamImageViewModel : ViewModel, IShowDataContainer
    {
        /// <summary>
        /// Raised with the new value only from the IsSelected setter, so selection read back from
        /// the element never fires it.
        /// </summary>
        public event EventHandler<bool> SelectedChanged;

        private IElementValue _elementValue;
        private bool _isSelected;

        public byte[] ImageBytes { get; set; }
        public string Name { get; set; }

        /// <summary>
        /// The order is element update, then PropertyChanged, then SelectedChanged, so every
        /// listener sees the element already changed.
        /// </summary>
        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                if (_isSelected == value)
                    return;

                _isSelected = value;
                OnIsSelectedChanged();
                OnPropertyChanged(() => IsSelected);
                SelectedChanged?.Invoke(this, _isSelected);
            }
        }

        public String ImageTitle { get; set; }
        public ICommand ImageCommand { get; }

        public ExamImageViewModel()
        {
            this.ImageCommand = new ButtonCommand(OnImageCommandExecute);
        }

        /// <summary>
        /// Name must be set before this call, because the initial selection comes from comparing
        /// Name with the element's resolved names; a null or unsupported value leaves the item
        /// unselected.
        /// </summary>
        public void SetImageElementValue(IElementValue imageElementValue)
        {
            _elementValue = imageElementValue;

            if (_elementValue is FileImageValue fileImageValue)
            {
                var imageName = GetImageName(fileImageValue);
                // Sets the backing field so that syncing from the element triggers neither
                // OnIsSelectedChanged nor SelectedChanged.
                _isSelected = Name == imageName;
                OnPropertyChanged(() => IsSelected);

                _elementValue.ValueChanged += OnElementValueChanged;
            }
            else if (_elementValue is ImageListElementValue imageListElementValue)
            {
                var fileImageValues = imageListElementValue.Value.OfType<FileImageValue>();
                _isSelected = fileImageValues.Any(i => GetImageName(i) == Name);
                OnPropertyChanged(() => IsSelected);
                imageListElementValue.ListValueChanged += OnImageListElementValueCollectionChanged;
            }
            else
            {
                _isSelected = false;
                OnPropertyChanged(() => IsSelected);
            }
        }

        /// <summary>
        /// Re-evaluates against the full list on every collection change, whatever the event
        /// arguments hold.
        /// </summary>
        private void OnImageListElementValueCollectionChanged(object sender, CollectionChangedArgs<IImageElementValue> e)
        {
            if (_elementValue is ImageListElementValue imageListElementValue)
            {
                var fileImageValues = imageListElementValue.Value.OfType<FileImageValue>();
                _isSelected = fileImageValues.Any(i => GetImageName(i) == Name);
                OnPropertyChanged(() => IsSelected);
            }
        }

        /// <summary>
        /// Only a FileImageValue sender is handled; the flag becomes true exactly when its resolved
        /// name equals Name.
        /// </summary>
        private void OnElementValueChanged(object sender, EventArgs e)
        {
            if (sender is FileImageValue fileImageValue)
            {
                var imageName = GetImageName(fileImageValue);
                _isSelected = Name == imageName;
                OnPropertyChanged(() => IsSelected);
            }
        }

        /// <summary>
        /// Going through the property makes a click update the element and notify both
        /// PropertyChanged and SelectedChanged listeners.
        /// </summary>
        private void OnImageCommandExecute(object o)
        {
            IsSelected = !IsSelected;
        }

        /// <summary>
        /// For a list, selecting appends an entry valued with Name and a buffer of ImageBytes, and
        /// deselecting removes the first entry whose raw or mapped value equals Name. For a single
        /// image, selecting overwrites its value and buffer, and deselecting empties both.
        /// </summary>
        private void OnIsSelectedChanged()
        {
            if (_elementValue is ImageListElementValue imageListElementValue)
            {
                if (IsSelected)
                {
                    imageListElementValue.AddValue(new FileImageValue(Name)
                    {
                        ImageBuffer = new ByteBuffer(ImageBytes),
                    });
                }
                else
                {
                    var fileImageValues = imageListElementValue.Value.OfType<FileImageValue>();
                    var fileImageValue = fileImageValues.FirstOrDefault(v => v.Value == Name || GetImageName(v) == Name);
                    if (fileImageValue != null)
                    {
                        imageListElementValue.RemoveValue(fileImageValue);
                    }
                }
            }

            if (_elementValue is FileImageValue fileImageValue1)
            {
                if (IsSelected)
                {
                    fileImageValue1.ImageBuffer = new ByteBuffer(ImageBytes);
                    fileImageValue1.Value = Name;
                }
                else
                {
                    fileImageValue1.ImageBuffer = null;
                    fileImageValue1.Value = string.Empty;
                }
            }
        }

        /// <summary>
        /// A stored value with no mapping returns itself, so it matches only a Name equal to that
        /// raw value.
        /// </summary>
        private String GetImageName(FileImageValue fileImageValue)
        {
            var imageName = ImageMappingManager.GetImageName(fileImageValue.Value);
            if (string.IsNullOrEmpty(imageName))
            {
                imageName = fileImageValue.Value;
            }
            return imageName;
        }

        /// <summary>
        /// Detaches the handlers from whichever element is bound at disposal time.
        /// </summary>
        protected override void DoDispose()
        {
            base.DoDispose();
            if (_elementValue != null)
            {
                _elementValue.ValueChanged -= OnElementValueChanged;
            }

            if (_elementValue is ImageListElementValue imageListElementValue)
            {
                imageListElementValue.ListValueChanged -= OnImageListElementValueCollectionChanged;
            }
        }
    }
}
