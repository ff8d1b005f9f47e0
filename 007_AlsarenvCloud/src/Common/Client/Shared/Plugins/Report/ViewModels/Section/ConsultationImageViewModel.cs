/*
 * Represents one consultation image tile whose IsSelected flag is kept in step with a report
 * field. The field is either a single FileImageValue holding one image name or an
 * ImageListElementValue holding several. A change made by the user goes through the IsSelected
 * setter into the field. A change reported by the field sets the backing field directly, so an
 * incoming update is not written back. Stored names pass through ImageMappingManager before they
 * are compared with Id, falling back to the raw stored value.
 */
using System;
using System.Linq;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.IO;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.RemoteConsultation;
using Alsaren.vCloud.Common.Client.Shared.Managers.Report;
using Alsaren.vCloud.Report.Shared.Models;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Report.ViewModels.Section
{
    public class ConsultationImageViewModel : ViewModel
    {
        private IElementValue _elementValue;

        public byte[] ImageBytes { get; }

        private bool _isSelected;

        /// <summary>
        /// The setter writes to the report field first through OnIsSelectedChanged and only then
        /// raises PropertyChanged. Assigning the current value does nothing.
        /// </summary>
        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                if (_isSelected != value)
                {
                    _isSelected = value;
                    OnIsSelectedChanged();
                    OnPropertyChanged(() => IsSelected);
                }
            }
        }

        public string Id { get; }

        public ConsultationImageViewModel(ConsultationRecordImage consultationRecordImage)
        {
            Id = consultationRecordImage.Id;
            ImageBytes = consultationRecordImage.ImageBytes;
        }

        /// <summary>
        /// 设置报告元素值
        /// </summary>
        /// <param name="imageElementValue"></param>
        public void SetImageElementValue(IElementValue imageElementValue)
        {
            // Handlers on the old field are removed before the field is replaced, so a tile that
            // is rebound several times listens to only one field.
            if (_elementValue != null)
            {
                _elementValue.ValueChanged -= OnElementValueChanged;
            }
            if (_elementValue is ImageListElementValue previousListValue)
            {
                previousListValue.ListValueChanged -= OnImageListElementValueCollectionChanged;
            }

            _elementValue = imageElementValue;
            if (_elementValue is FileImageValue fileImageValue)
            {
                var fileImageName = GetImageName(fileImageValue);
                // Assigns the backing field, not the property, so binding only reads the field's
                // state and never writes Id into it.
                _isSelected = Id == fileImageName;
                OnPropertyChanged(() => IsSelected);
                // Listens to the field so that changes made elsewhere update IsSelected. The
                // previous field's handlers are detached above.
                _elementValue.ValueChanged += OnElementValueChanged;
            }
            else if (_elementValue is ImageListElementValue imageListElementValue)
            {
                var fileImageValues = imageListElementValue.Value.OfType<FileImageValue>();
                // The tile is selected when any FileImageValue in the list maps to this Id. Other
                // element kinds in the list are skipped by OfType.
                _isSelected = fileImageValues.Any(i => GetImageName(i) == Id);
                OnPropertyChanged(() => IsSelected);
                imageListElementValue.ListValueChanged += OnImageListElementValueCollectionChanged;
            }
            else
            {
                // A null field, or any other element kind, leaves the tile unselected with no
                // handler attached.
                _isSelected = false;
                OnPropertyChanged(() => IsSelected);
            }
        }

        /// <summary>
        /// Recomputes selection from the whole list on any change, whichever item was added or
        /// removed.
        /// </summary>
        private void OnImageListElementValueCollectionChanged(object sender, Alsaren.IUS.Common.Args.CollectionChangedArgs<IImageElementValue> e)
        {
            if (_elementValue is ImageListElementValue imageListElementValue)
            {
                var fileImageValues = imageListElementValue.Value.OfType<FileImageValue>();
                _isSelected = fileImageValues.Any(i => GetImageName(i) == Id);
                OnPropertyChanged(() => IsSelected);
            }
        }

        private void OnIsSelectedChanged()
        {
            // For a list field, selecting appends a new FileImageValue named by Id and carrying
            // the bytes. Deselecting removes the first entry whose raw value or mapped name equals
            // Id, and does nothing when no entry matches.
            if (_elementValue is ImageListElementValue imageListElementValue)
            {
                if (IsSelected)
                {
                    imageListElementValue.AddValue(new FileImageValue(Id) { ImageBuffer = new ByteBuffer(ImageBytes) });
                }
                else
                {
                    var imageListValue = imageListElementValue.Value.OfType<FileImageValue>();
                    var removedFileImageValue = imageListValue.FirstOrDefault(v => v.Value == Id || GetImageName(v) == Id);
                    if (removedFileImageValue != null)
                    {
                        imageListElementValue.RemoveValue(removedFileImageValue);
                    }
                }
            }
            // For a single field, selecting writes this tile's bytes and Id into it, and
            // deselecting clears the buffer and sets the value to an empty string. Other tiles
            // bound to the same field compare their own Id when the field raises ValueChanged.
            if (_elementValue is FileImageValue fileImageValue)
            {
                if (IsSelected)
                {
                    fileImageValue.ImageBuffer = new ByteBuffer(ImageBytes);
                    fileImageValue.Value = Id;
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
            // For example, if the mapping returns null or an empty string for the stored value
            // "x", the name used is "x" itself.
            var fileImageName = ImageMappingManager.GetImageName(fileImageValue.Value);
            if (string.IsNullOrEmpty(fileImageName))
            {
                fileImageName = fileImageValue.Value;
            }

            return fileImageName;
        }

        private void OnElementValueChanged(object sender, EventArgs e)
        {
            // Reads the sender rather than _elementValue. A sender that is not a FileImageValue is
            // ignored.
            if (sender is FileImageValue fileImageValue)
            {
                var fileImageName = GetImageName(fileImageValue);
                _isSelected = Id == fileImageName;
                OnPropertyChanged(() => IsSelected);
            }
        }

        protected override void DoDispose()
        {
            base.DoDispose();
            // Detaches the same handlers that SetImageElementValue attached.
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
