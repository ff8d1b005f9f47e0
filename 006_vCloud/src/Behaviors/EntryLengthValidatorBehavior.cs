/*
 * Keeps an Entry from holding more than MaxLength characters by listening to TextChanged while
 * attached and trimming any text that is too long.
 */
using Xamarin.Forms;

namespace vCloud.Behaviors
{
    public class EntryLengthValidatorBehavior : Behavior<Entry>
    {
        public int MaxLength { get; set; }

        protected override void OnAttachedTo(Entry bindable)
        {
            base.OnAttachedTo(bindable);
            bindable.TextChanged += OnEntryTextChanged;
        }

        protected override void OnDetachingFrom(Entry bindable)
        {
            base.OnDetachingFrom(bindable);
            bindable.TextChanged -= OnEntryTextChanged;
        }

        void OnEntryTextChanged(object sender, TextChangedEventArgs e)
        {
            var entry = (Entry)sender;

            if (entry.Text.Length > MaxLength)
            {
                var val = entry.Text;
                // Only one character is cut per pass, but writing Text back raises TextChanged
                // again, so text that is too long by several characters keeps shrinking until it
                // fits.
                val = val.Remove(val.Length - 1);  // remove last char
                entry.Text = val;

            }
        }
    }
}
