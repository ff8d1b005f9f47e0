using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.DiagnosisTerm.ViewModels
{
    /// <summary>
    /// 键盘的ViewModel
    /// </summary>
    public class KeyBoardViewModel : ViewModel
    {
        /// <summary>
        /// 术语管理器
        /// </summary>
        private readonly IDiagnosisTermManager _termManager;

        /// <summary>
        /// 键盘的值
        /// </summary>
        public string KeyValue { get; private set; }

        /// <summary>
        /// 键盘点击命令
        /// </summary>
        public ButtonCommand KeyBoardClick { get; private set; }

        /// <summary>
        /// 键盘viewmodel
        /// </summary>
        /// <param name="keyValue">键盘的值</param>
        /// <param name="termManager">术语管理器</param>
        public KeyBoardViewModel(string keyValue, IDiagnosisTermManager termManager)
        {
            _termManager = termManager;
            KeyValue = keyValue;
            KeyBoardClick = new ButtonCommand(OnKeyBoardClick);
        }

        /// <summary>
        /// 键盘点击
        /// </summary>
        /// <param name="o"></param>
        private void OnKeyBoardClick(object o)
        {
            // A null term manager makes the key press do nothing.
            _termManager?.SetKeyBoardClick(KeyValue);
        }
    }
}
