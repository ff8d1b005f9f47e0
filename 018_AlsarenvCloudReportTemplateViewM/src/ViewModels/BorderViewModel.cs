/*
 * Holds a border's style, colour and thickness for binding, either mirroring a live RTBorder or
 * standing alone. When built from an RTBorder, each setter also writes through to that border, and
 * the border's style and colour events flow back into the fields. When built from plain values,
 * the border reference stays null and only the fields change. Clone and Equals work on the three
 * field values alone.
 */
using System;
using System.Linq.Expressions;
using Alsaren.vCloud.Report.Shared.Interfaces;
using Alsaren.vCloud.Report.Shared.Models;
using Alsaren.vCloud.ReportTemplate.ViewModel.Interfaces;

namespace Alsaren.vCloud.ReportTemplate.ViewModel.ViewModels
{
    public class BorderViewModel : Alsaren.IUS.Common.Client.ViewModels.ViewModel
    {
        /// <summary>
        /// Null when the value constructor is used; each write-through and the unsubscribe in
        /// DoDispose check for that.
        /// </summary>
        RTBorder _border;
        RTBorderStyle _borderStyle;
        RTColor _borderBrush;
        float _thickness;
        private const double Tolerance = 0.0001;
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

        public RTColor BorderBrush
        {
            get { return _borderBrush; }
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

        public float Thickness
        {
            get { return _thickness; }
            set
            {
                // Compared within Tolerance: a change from 1.0 to 1.00005 is ignored, neither
                // stored nor written to the border.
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

        public BorderViewModel(RTBorder border)
        {
            _border = border;
            // The border is dereferenced at once, so this constructor needs a non-null argument.
            _borderStyle = _border.BorderStyle;
            _borderBrush = _border.Color;
            _thickness = _border.Thickness;

            // Only style and colour are subscribed, so a thickness changed on the border directly
            // is not picked up by this view model.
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
        /// Detached instance, with no border to write to or listen on.
        /// </summary>
        public BorderViewModel(RTBorderStyle borderStyle, RTColor borderBrush, float thickness)
        {
            _borderStyle = borderStyle;
            _borderBrush = borderBrush;
            _thickness = thickness;
        }

        public bool Equals(BorderViewModel other)
        {
            // Thickness counts as equal within Tolerance, and the border reference is not
            // compared, so a detached clone equals the view model it came from.
            return other.BorderBrush.Equals(BorderBrush)
                   && Math.Abs(other.Thickness - Thickness) < Tolerance
                   && (other.BorderStyle == BorderStyle);
        }


        public BorderViewModel Clone()
        {
            // The copy takes the current field values but not the border link, so editing the
            // clone leaves the original border untouched.
            return new BorderViewModel(_borderStyle, _borderBrush, _thickness);
        }

        protected override void DoDispose()
        {
            base.DoDispose();
            // Only the border-based constructor subscribes, so detached instances have nothing to
            // remove.
            if (_border != null)
            {
                _border.BorderStyleChanged -= OnBorderStyleChanged;
                _border.BorderColorChanged -= OnBorderColorChanged;
            }
        }

    }
}
