/*
 * Wraps one consultation-record video frame as a selectable image and keeps its selection in
 * two-way sync with a report element value. The constructor copies the id, image bytes and record
 * id from a ConsultationRecordVideo. SetImageElementValue then binds either a single
 * FileImageValue or an ImageListElementValue and subscribes to its change events. User changes go
 * through IsSelected into OnIsSelectedChanged, which writes the id and bytes into the element.
 * Element-side changes come back through the handlers, which set the backing field directly; every
 * match compares Id with the name GetImageName resolves.
 */
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.RemoteConsultation;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Report;
using Alsaren.vCloud.Report.Shared.Models;
using System;
using System.Linq;
using Alsaren.IUS.Common.Args;
using Alsaren.IUS.Common.IO;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Report.Interfaces;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Report.ViewModels.Section
{
    public class ConsultationVideoViewModel : ViewModel
    {
        private IElementValue _elementValue;
        private bool _isSelected;

        public byte[] ImageBytes { get; }

        /// <summary>
        /// Only a real change runs OnIsSelectedChanged, so assigning the current value never adds a
        /// duplicate list entry or rewrites a single image; the element is updated before
        /// PropertyChanged is raised.
        /// </summary>
        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }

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
        public string ConsultationRecordId { get; }

        public ConsultationVideoViewModel(ConsultationRecordVideo consultationRecordImage)
        {
            this.Id = consultationRecordImage.Id;
            this.ImageBytes = consultationRecordImage.ImageBytes;
            this.ConsultationRecordId = consultationRecordImage.ConsultationRecordId;
        }

        /// <summary>
        /// Detaches both handlers from any previously bound element before replacing it, so
        /// rebinding leaves no stale subscription; a null or unsupported value clears the
        /// selection.
        /// </summary>
        public void SetImageElementValue(IElementValue imageElementValue)
        {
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
                var imageName = GetImageName(fileImageValue);
                // Writes the backing field, not the property, so reading the element's state does
                // not run OnIsSelectedChanged and write the same value straight back.
                _isSelected = this.Id == imageName;
                OnPropertyChanged(() => IsSelected);

                _elementValue.ValueChanged += OnElementValueChanged;
            }
            else if (_elementValue is ImageListElementValue imageListElementValue)
            {
                var fileImageValues = imageListElementValue.Value.OfType<FileImageValue>();
                // Selected when any file image in the list resolves to this Id; entries of other
                // image types are skipped by OfType.
                _isSelected = fileImageValues.Any(i => GetImageName(i) == this.Id);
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
        /// Recomputes the selection from the whole list on every change and ignores the event
        /// arguments.
        /// </summary>
        private void OnImageListElementValueCollectionChanged(object sender, CollectionChangedArgs<IImageElementValue> e)
        {
            if (_elementValue is ImageListElementValue imageListElementValue)
            {
                var fileImageValues = imageListElementValue.Value.OfType<FileImageValue>();
                _isSelected = fileImageValues.Any(i => GetImageName(i) == this.Id);
                OnPropertyChanged(() => IsSelected);
            }
        }

        /// <summary>
        /// Pushes the new selection into the bound element; with no element bound it does nothing.
        /// </summary>
        private void OnIsSelectedChanged()
        {
            if (_elementValue is ImageListElementValue imageListElementValue)
            {
                if (IsSelected)
                {
                    imageListElementValue.AddValue(new FileImageValue(this.Id)
                    {
                        ImageBuffer = new ByteBuffer(ImageBytes),
                    });
                }
                else
                {
                    var fileImageValues = imageListElementValue.Value.OfType<FileImageValue>();
                    // Matches either the raw stored value or its mapped name, so entries added
                    // here under the raw Id and entries stored under a mapped value are both
                    // found; only the first match is removed.
                    var fileImageValue = fileImageValues.FirstOrDefault(v => v.Value == this.Id || GetImageName(v) == this.Id);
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
                    fileImageValue1.Value = this.Id;
                }
                else
                {
                    fileImageValue1.ImageBuffer = null;
                    // Deselecting a single image empties its value and drops its buffer rather
                    // than leaving another image in place.
                    fileImageValue1.Value = string.Empty;
                }
            }
        }

        /// <summary>
        /// Resolves a stored value through ImageMappingManager and falls back to the stored value
        /// itself when the mapping gives null or empty, so an unmapped value compares as itself.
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
        /// Reads the sender, not _elementValue, and ignores senders that are not FileImageValue.
        /// </summary>
        private void OnElementValueChanged(object sender, EventArgs e)
        {
            if (sender is FileImageValue fileImageValue)
            {
                var imageName = GetImageName(fileImageValue);
                _isSelected = this.Id == imageName;
                OnPropertyChanged(() => IsSelected);
            }
        }

        /// <summary>
        /// Removes both subscriptions so the element's events no longer reference this view model.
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
