/*
 * Edits the text of one report text element: Value is mirrored into the wrapped TextElementValue
 * when one is given, and the clear command empties it through the same setter.
 */
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Report.Shared.Models;

namespace Alsaren.vCloud.Common.Client.Plugins.Report.ViewModels.Section
{
    public class ReportTextViewModel : ViewModel
    {
        private readonly TextElementValue _textElementValue;

        public string Value
        {
            get => _value;
            set
            {
                // Assigning the current text does nothing, so neither the element nor any listener
                // is touched.
                if (_value != value)
                {
                    _value = value;
                    if (_textElementValue != null)
                        _textElementValue.Value = value;

                    OnPropertyChanged(() => Value);
                }
            }
        }

        private string _value;

        public ButtonCommand ClearCommand { get; private set; }

        public ReportTextViewModel(TextElementValue textElementValue)
        {
            _textElementValue = textElementValue;
            // A null element is allowed; the text then starts as null and edits stay local to this
            // view model.
            _value = _textElementValue?.Value;
            ClearCommand = new ButtonCommand(OnClearCommandExecute, "Clear");
        }

        private void OnClearCommandExecute(object o)
        {
            Value = string.Empty;
        }
    }
}
