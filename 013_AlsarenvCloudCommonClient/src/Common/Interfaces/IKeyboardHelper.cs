/*
 * Soft keyboard contract: show it, hide it, or set its input mode. NotifyKeyBoardHeightChanged
 * takes a new height, and KeyBoardHeightChanged carries heights as doubles.
 */
using System;

namespace Alsaren.vCloud.Common.Client.Common.Interfaces
{
    public interface IKeyboardHelper
    {
        event EventHandler<double> KeyBoardHeightChanged;

        void HideKeyboard();

        void ShowKeyboard();

        void SetInputMode(SoftInputMode mode);

        void NotifyKeyBoardHeightChanged(double keyboardHeight);
    }
}
