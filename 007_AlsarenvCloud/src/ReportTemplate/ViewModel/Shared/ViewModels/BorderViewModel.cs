/*
 * View model over a border's style, color and thickness that either mirrors a live RTBorder or,
 * when built from bare values, stands alone. In the bound form, setters write through to the
 * border, and the border's style and color events flow back into the cached fields; thickness has
 * no such event subscription. Clone always produces an unbound copy, and DoDispose unhooks the
 * handlers only when a border is present.
 */
using System;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Report.Shared.Interfaces;
using Alsaren.vCloud.Report.Shared.Models;

namespace Alsaren.vCloud.ReportTemplate.ViewModel.Shared.ViewModels
{
    /// <summary>
    /// 边界视图模型
    /// </summary>
    public class BorderViewModel : ViewModel
    {
        /// <summary>
        /// Null when the value-based constructor is used; every write-through and the unhooking in
        /// DoDispose check for that.
        /// </summary>
        private readonly RTBorder _border;
        private const double Tolerance = 0.0001;
        private RTBorderStyle _borderStyle;

        public RTBorderStyle BorderStyle
        {
            get => _borderStyle;
            set
            {
                if (_borderStyle != value)
                {
                    _borderStyle = value;
                    if (_border != null)
                    {
                        _border.BorderStyle = value;
                    }

                    OnPropertyChanged(() => BorderStyle);
                }
            }
        }

        private RTColor _borderBrush;

        public RTColor BorderBrush
        {
            get => _borderBrush;
            set
            {
                if (!_borderBrush.Equals(value))
                {
                    _borderBrush = value;
                    if (_border != null)
                    {
                        _border.Color = value;
                    }

                    OnPropertyChanged(() => BorderBrush);
                }
            }
        }

        private float _thickness;

        public float Thickness
        {
            get => _thickness;
            set
            {
                if (Math.Abs(_thickness - value) > Tolerance)
                {
                    _thickness = value;
                    if (_border != null)
                    {
                        _border.Thickness = value;
                    }

                    OnPropertyChanged(() => Thickness);
                }
            }
        }

        /// <summary>
        /// The fields are seeded from the border, which is read directly here, so it must not be
        /// null.
        /// </summary>
        public BorderViewModel(RTBorder border)
        {
            _border = border;
            _borderStyle = _border.BorderStyle;
            _borderBrush = _border.Color;
            _thickness = _border.Thickness;
            _border.BorderStyleChanged += OnBorderStyleChanged;
            _border.BorderColorChanged += OnBorderColorChanged;
        }

        private void OnBorderStyleChanged(object sender, EventArgs e)
        {
            _borderStyle = _border.BorderStyle;
            OnPropertyChanged(() => BorderStyle);
        }

        private void OnBorderColorChanged(object sender, EventArgs e)
        {
            _borderBrush = _border.Color;
            OnPropertyChanged(() => BorderBrush);
        }

        /// <summary>
        /// No border is attached, so changes stay in this object and no events are subscribed.
        /// </summary>
        public BorderViewModel(RTBorderStyle borderStyle, RTColor borderBrush, float thickness)
        {
            _borderStyle = borderStyle;
            _borderBrush = borderBrush;
            _thickness = thickness;
        }

        /// <summary>
        /// Matches on color, style and thickness within Tolerance, e.g. 1.0 and 1.00005 count as
        /// equal; other must not be null. This overload does not override object.Equals.
        /// </summary>
        public bool Equals(BorderViewModel other)
        {
            return other.BorderBrush.Equals(BorderBrush) && Math.Abs(other.Thickness - Thickness) < Tolerance &&
                   other.BorderStyle == BorderStyle;
        }

        /// <summary>
        /// The copy holds the current values but no border, so edits to the clone never reach the
        /// original border.
        /// </summary>
        public BorderViewModel Clone()
        {
            return new BorderViewModel(_borderStyle, _borderBrush, _thickness);
        }

        protected override void DoDispose()
        {
            base.DoDispose();
            if (_border != null)
            {
                _border.BorderStyleChanged -= OnBorderStyleChanged;
                _border.BorderColorChanged -= OnBorderColorChanged;
            }
        }
    }
}
