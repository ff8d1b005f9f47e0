/*
 * Editable view model for one report-template title element: its text, font settings, colour,
 * alignments and enabled state. The constructor applies the initial values through
 * UpdateProperties and also keeps them in readonly default fields. SetToDefaultValue later pushes
 * that same set back through UpdateProperties. Each setter ignores an equal value, and otherwise
 * stores the new value and raises a change notification. As a result, an update or reset notifies
 * only for values that actually differ.
 */
using Alsaren.vCloud.Common.Client.Common.ViewModels;
using Alsaren.IUS.Common.Client.ViewModels;

namespace Alsaren.vCloud.Common.Client.Plugins.ReportTemplate.ViewModels
{
    internal class TitleItemViewModel : ViewModel
    {
        /// <summary>
        /// The defaults are captured once in the constructor and never change. SetToDefaultValue
        /// therefore restores the constructor arguments, not any later edit.
        /// </summary>
        private readonly string _defaultValue;
        private readonly string _defaultFontFamily;
        private readonly string _defaultFontSize;
        private readonly string _defaultFontWeight;
        private readonly string _defaultFontStyle;
        private readonly string _defaultFontColor;
        private readonly string _defaultHorizontalAlignment;
        private readonly string _defaultVerticalAlignment;

        /// <summary>
        /// This is the default for IsEnabled, which is not declared in this class and is set
        /// through the inherited member.
        /// </summary>
        private readonly bool _defaultIsEnabled;

        #region properties

        private string _value;
        public string Value
        {
            get { return _value; }
            set
            {
                // String equality compares contents, so setting Value from "A" to "A" returns here
                // and raises no notification.
                if (_value == value) return;

                _value = value;
                OnPropertyChanged(() => Value);
            }
        }

        private string _fontFamily;
        public string FontFamily
        {
            get { return _fontFamily; }
            set
            {
                // This uses the same guard as Value. Font, size and colour values stay plain
                // strings, so nothing is parsed or range-checked here.
                if (value == _fontFamily) return;
                _fontFamily = value;
                OnPropertyChanged(() => FontFamily);
            }
        }

        private string _fontSize;
        public string FontSize
        {
            get { return _fontSize; }
            set
            {
                if (value == _fontSize) return;
                _fontSize = value;
                OnPropertyChanged(() => FontSize);
            }
        }

        private string _fontWeight;
        public string FontWeight
        {
            get { return _fontWeight; }
            set
            {
                if (value == _fontWeight) return;
                _fontWeight = value;
                OnPropertyChanged(() => FontWeight);
            }
        }

        private string _fontStyle;
        public string FontStyle
        {
            get { return _fontStyle; }
            set
            {
                if (value == _fontStyle) return;
                _fontStyle = value;
                OnPropertyChanged(() => FontStyle);
            }
        }

        private string _fontColor;
        public string FontColor
        {
            get { return _fontColor; }
            set
            {
                if (value == _fontColor) return;
                _fontColor = value;
                OnPropertyChanged(() => FontColor);
            }
        }

        private string _horizontalAlignment;
        public string HorizontalAlignment
        {
            get { return _horizontalAlignment; }
            set
            {
                if (value == _horizontalAlignment) return;
                _horizontalAlignment = value;
                OnPropertyChanged(() => HorizontalAlignment);
            }
        }

        private string _verticalAlignment;
        public string VerticalAlignment
        {
            get { return _verticalAlignment; }
            set
            {
                if (value == _verticalAlignment) return;
                _verticalAlignment = value;
                OnPropertyChanged(() => VerticalAlignment);
            }
        }

        #endregion

        public TitleItemViewModel(string value, string fontFamily, string fontSize, string fontWeight, string fontStyle, string fontColor, string horizontalAlignment, string verticalAlignment, bool isEnabled)
        {
            // This runs before the defaults are stored. The default fields are readonly, so this
            // constructor is the only place they can be assigned.
            UpdateProperties(value, fontFamily, fontSize, fontWeight, fontStyle, fontColor, horizontalAlignment, verticalAlignment, isEnabled);
            _defaultValue = value;
            _defaultFontFamily = fontFamily;
            _defaultFontSize = fontSize;
            _defaultFontWeight = fontWeight;
            _defaultFontStyle = fontStyle;
            _defaultFontColor = fontColor;
            _defaultHorizontalAlignment = horizontalAlignment;
            _defaultVerticalAlignment = verticalAlignment;
            _defaultIsEnabled = isEnabled;
        }

        /// <summary>
        /// This resets every property, including IsEnabled, to the constructor values. Properties
        /// that already hold their default raise no notification.
        /// </summary>
        public void SetToDefaultValue()
        {
            UpdateProperties(_defaultValue, _defaultFontFamily, _defaultFontSize, _defaultFontWeight, _defaultFontStyle, _defaultFontColor, _defaultHorizontalAlignment, _defaultVerticalAlignment, _defaultIsEnabled);
        }

        /// <summary>
        /// This assigns through the public setters, so each changed property raises its own
        /// notification, in order from Value to IsEnabled.
        /// </summary>
        public void UpdateProperties(string value, string fontFamily, string fontSize, string fontWeight, string fontStyle, string fontColor, string horizontalAlignment, string verticalAlignment, bool isEnabled)
        {
            Value = value;
            FontFamily = fontFamily;
            FontSize = fontSize;
            FontWeight = fontWeight;
            FontStyle = fontStyle;
            FontColor = fontColor;
            HorizontalAlignment = horizontalAlignment;
            VerticalAlignment = verticalAlignment;
            IsEnabled = isEnabled;
        }
    }


}
