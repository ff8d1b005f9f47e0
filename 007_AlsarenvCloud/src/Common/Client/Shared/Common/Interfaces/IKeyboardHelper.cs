using System;

namespace Alsaren.vCloud.Common.Client.Shared.Common.Interfaces
{
    /// <summary>
    /// Soft keyboard control. Height changes are pushed in by NotifyKeyBoardHeightChanged and then
    /// raised through KeyBoardHeightChanged.
    /// </summary>
    public interface IKeyboardHelper
    {
        /// <summary>
        /// 键盘高度变化事件
        /// </summary>
        event EventHandler<double> KeyBoardHeightChanged;

        /// <summary>
        /// 隐藏键盘
        /// </summary>
        void HideKeyboard();

        /// <summary>
        /// 展示键盘
        /// </summary>
        void ShowKeyboard();

        /// <summary>
        /// 设置键盘模式
        /// </summary>
        /// <param name="mode"></param>
        void SetInputMode(SoftInputMode mode);

        /// <summary>
        /// 通知键盘改变高度
        /// </summary>
        /// <param name="keyboardHeight"></param>
        void NotifyKeyBoardHeightChanged(double keyboardHeight);
    }
}
