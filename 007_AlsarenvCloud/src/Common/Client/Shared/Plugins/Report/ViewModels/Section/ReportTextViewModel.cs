/*
 * Edits one text value of a report and writes each change straight through to the TextElementValue
 * it was built with, if there is one.
 */
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Remedical.ViewModels.Section;
using Alsaren.vCloud.Report.Shared.Models;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Report.ViewModels.Section
{
    public class ReportTextViewModel : ViewModel
    {
        private readonly TextElementValue _textElementValue;

        private string _value;
        public string Value
        {
            get => _value;
            set
            {
                // An equal value returns early, so neither the element value nor any listener is
                // touched.
                if (_value != value)
                {
                    _value = value;
                    if (_textElementValue != null)
                    {
                        _textElementValue.Value = value;
                    }

                    OnPropertyChanged(() => Value);
                }
            }
        }

        public ButtonCommand ClearCommand { get; private set; }

        public ReportTextViewModel(TextElementValue textElementValue)
        {
            _textElementValue = textElementValue;
            // The starting value is copied into the field directly, so nothing is written back to
            // the element and no change is raised. A null element leaves the value null, and later
            // edits stay local.
            _value = _textElementValue?.Value;
            ClearCommand = new ButtonCommand(OnClearCommandExecute, "Clear");
        }

        private void OnClearCommandExecute(object o)
        {
            // Going through the setter means clearing also empties the element value and notifies
            // the view.
            Value = string.Empty;
        }
    }
}
