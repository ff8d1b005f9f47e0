/*
 * Represents one on-screen keyboard key: a click passes the key's fixed value to the term manager,
 * and with no manager supplied the click does nothing.
 */
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.DiagnosisTerm.ViewModels
{
    public class KeyBoardViewModel : ViewModel
    {
        private readonly IDiagnosisTermManager _termManager;
        public string KeyValue { get; private set; }
        public ButtonCommand KeyBoardClick { get; private set; }

        public KeyBoardViewModel(string keyValue, IDiagnosisTermManager termManager)
        {
            _termManager = termManager;
            KeyValue = keyValue;
            KeyBoardClick = new ButtonCommand(OnKeyBoardClick);
        }

        private void OnKeyBoardClick(object o)
        {
            _termManager?.SetKeyBoardClick(KeyValue);
        }
    }
}
