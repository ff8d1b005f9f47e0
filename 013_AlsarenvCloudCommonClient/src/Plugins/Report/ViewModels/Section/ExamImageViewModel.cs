/*
 * Represents one selectable exam image in a report section and keeps its selection in step with a
 * report image value. Once SetImageElementValue binds a FileImageValue or an
 * ImageListElementValue, IsSelected is recomputed from that value whenever the value changes.
 * Toggling through ImageCommand or the IsSelected setter writes the image's Name and bytes into
 * the value, or removes them. SelectedChanged fires only for such toggles, because recomputations
 * assign the backing field and raise just PropertyChanged. SetCarotidType separately derives a
 * translated label from a parenthesised suffix of Name.
 */
using System;
using System.Linq;
using System.Windows.Input;
using Alsaren.IUS.Common.Args;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.IO;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers.Report;
using Alsaren.vCloud.Common.Client.Plugins.Report.Interfaces;
using Alsaren.vCloud.Report.Shared.Models;

namespace Alsaren.vCloud.Common.Client.Plugins.Report.ViewModels.Section
{
    public class ExamImageViewModel : ViewModel, IShowDataContainer
    {
        private IElementValue _elementValue;
        private bool _isSelected = false;
        public byte[] ImageBytes { get; set; }

        public string Name { get; set; }
        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            // The element value is updated first, then bindings are notified, then SelectedChanged
            // fires with the new state, so listeners see the report value already changed.
            // Assigning the current value returns early with no side effects.
            set
            {
                if (_isSelected == value)
                {
                    return;
                }
                _isSelected = value;
                this.OnIsSelectedChanged();
                base.OnPropertyChanged(() => IsSelected);
                this.SelectedChanged?.Invoke(this, _isSelected);
            }
        }

        public string ImageTitle { get; set; }

        public ICommand ImageCommand { get; }

        public string CarotidType { get; private set; }

        public event EventHandler<bool> SelectedChanged;

        public bool IsVideo { get; set; } = false;

        public ExamImageViewModel()
        {
            this.ImageCommand = new ButtonCommand(new Action<object>(this.OnImageCommandExecute), "");
        }

        public void SetImageElementValue(IElementValue imageElementValue)
        {
            // Matches by Name. Selection is set through the field, so binding never writes back
            // into the value or raises SelectedChanged.
            _elementValue = imageElementValue;

            if (_elementValue is FileImageValue fileImageValue)
            {
                var imageName = GetImageName(fileImageValue);
                _isSelected = (Name == imageName);
                OnPropertyChanged(() => IsSelected);
                _elementValue.ValueChanged += OnElementValueChanged;
            }
            // ImageListElementValue作为图片值
            else if (_elementValue is ImageListElementValue imageListElementValue)
            {
                // Any FileImageValue in the list whose mapped name equals Name selects this image;
                // non-file image values are ignored.
                var images = imageListElementValue.Value.OfType<FileImageValue>();
                _isSelected = images.Any(i =>
                {
                    var imageName = GetImageName(i);
                    return imageName == Name;
                });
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
        /// Takes the text between the last '(' and the final ')'. For "Img(ABC)", start is 3 and
        /// the length is 8-3-2 = 3, giving "ABC", which is then translated. If there is no '(',
        /// start is -1 and everything before the ')' is taken. Names not ending in ')' leave
        /// CarotidType unchanged.
        /// </summary>
        public void SetCarotidType()
        {
            if (Name.EndsWith(")"))
            {
                var start = Name.LastIndexOf("(");
                var carotidType = Name.Substring(start + 1, Name.Length - start - 2);
                this.CarotidType = TranslateHelper.Translate(carotidType);
            }
        }

        private void OnImageListElementValueCollectionChanged(object sender, CollectionChangedArgs<IImageElementValue> e)
        {
            // Recomputes from the full list after any change to it, whatever the event carries.
            var imageListElementValue = _elementValue as ImageListElementValue;
            if (imageListElementValue != null)
            {
                var images = imageListElementValue.Value.OfType<FileImageValue>();
                _isSelected = images.Any(i =>
                {
                    var imageName = GetImageName(i);
                    return imageName == Name;
                });
                OnPropertyChanged(() => IsSelected);
            }
        }

        private void OnElementValueChanged(object sender, EventArgs e)
        {
            if (sender is FileImageValue fileImageValue)
            {
                var imageName = GetImageName(fileImageValue);
                _isSelected = (Name == imageName);
                OnPropertyChanged(() => IsSelected);
            }
        }

        private void OnImageCommandExecute(object o)
        {
            // Toggles through the property, so a command run performs the full write-back and
            // raises SelectedChanged.
            IsSelected = !IsSelected;
        }

        /// <summary>
        /// Selecting into a list appends a new FileImageValue carrying Name and the bytes.
        /// Deselecting removes the first file entry whose raw or mapped name equals Name. A single
        /// FileImageValue is overwritten with Name and the bytes, or cleared to an empty Value and
        /// a null buffer.
        /// </summary>
        private void OnIsSelectedChanged()
        {
            // ImageListElementValue作为图片值
            if (_elementValue is ImageListElementValue imageListElementValue)
            {
                if (IsSelected)
                {
                    imageListElementValue.AddValue(new FileImageValue(Name)
                    {
                        ImageBuffer = new ByteBuffer(ImageBytes)
                    });
                }
                else
                {
                    var image = imageListElementValue.Value.OfType<FileImageValue>()
                        .FirstOrDefault(v => (v.Value == Name || GetImageName(v) == Name));
                    if (image != null)
                    {
                        imageListElementValue.RemoveValue(image);
                    }
                }
            }

            if (_elementValue is FileImageValue fileImageValue)
            {
                if (IsSelected)
                {
                    fileImageValue.ImageBuffer = new ByteBuffer(ImageBytes);
                    fileImageValue.Value = Name;
                }
                else
                {
                    fileImageValue.ImageBuffer = null;
                    fileImageValue.Value = string.Empty;
                }
            }
        }

        private string GetImageName(FileImageValue fileImageValue)
        {
            // Falls back to the stored Value when ImageMappingManager returns null or empty, so
            // unmapped values are compared by their raw text.
            var imageName = ImageMappingManager.GetImageName(fileImageValue.Value);
            if (string.IsNullOrEmpty(imageName))
            {
                imageName = fileImageValue.Value;
            }

            return imageName;
        }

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
