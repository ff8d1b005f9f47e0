/*
 * Limits a MultiLineLabel to its LineCount lines, with the text cut off at the end, both when the
 * element is attached and whenever LineCount changes.
 */
using Android.Content;
using Xamarin.Forms.Platform.Android;
using Alsaren.vCloud.Mobile.View.Controls.Common;
using System.ComponentModel;
using Android.Text;
using Xamarin.Forms;

namespace vCloud.Android.Renderers
{
    class MultiLineLabelRenderer : LabelRenderer
    {
        public MultiLineLabelRenderer(Context context) : base(context)
        {

        }

        protected override void OnElementChanged(ElementChangedEventArgs<Label> e)
        {
            base.OnElementChanged(e);
            var label = Element as MultiLineLabel;
            if (label != null)
            {
                // Ellipsize is set together with the line limit so the last visible line ends in
                // an ellipsis; changes to other properties leave both as they are.
                Control.SetMaxLines(label.LineCount);
                Control.Ellipsize = global::Android.Text.TextUtils.TruncateAt.End;
            }
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            var label = Element as MultiLineLabel;
            if (label != null)
            {
                if (e.PropertyName == "LineCount")
                {
                    // This is matched by the property name string, so only a change raised as
                    // "LineCount" reapplies the limit.
                    Control.SetMaxLines(label.LineCount);
                    Control.Ellipsize = global::Android.Text.TextUtils.TruncateAt.End;
                }
            }
        }
    }
}
