/*
 * Wraps one comment string as a selectable item whose SelectCommand raises Clicked and then marks
 * the item selected. IsSelect only ever becomes true through the command here, and any code may
 * clear it through the setter.
 */
namespace Alsaren.vCloud.Common.Client.Plugins.Remedical.ViewModels.Measure
{
    using global::System;
    using global::System.Windows.Input;
    using Alsaren.IUS.Common.Client.ViewModels;
    using Alsaren.vCloud.Common.Client.Common.Commands;

    /// <summary>
    /// 自定義留言的ViewModel
    /// </summary>
    public class CustomCommentViewModel : ViewModel
    {
        /// <summary>
        /// 是否被選取
        /// </summary>
        private bool _isSelect;

        /// <summary>
        /// 初始化<see cref="CustomCommentViewModel"/>類別的新執行個體
        /// </summary>
        /// <param name="comment">留言</param>
        public CustomCommentViewModel(string comment)
        {
            this.Comment = comment;
            // The command is the only path here to OnExecuteSelect, so UI bindings trigger both
            // the Clicked event and the selection.
            this.SelectCommand = new RelayCommand(this.OnExecuteSelect);
        }

        /// <summary>
        /// 留言點擊事件
        /// </summary>
        public event EventHandler Clicked;

        /// <summary>
        /// 是否被選取
        /// </summary>
        public bool IsSelect
        {
            get
            {
                return this._isSelect;
            }

            set
            {
                // Skips notification when the value is unchanged, so re-selecting an already
                // selected item raises no PropertyChanged.
                if (this._isSelect == value)
                {
                    return;
                }

                this._isSelect = value;
                this.OnPropertyChanged(nameof(this.IsSelect));
            }
        }

        /// <summary>
        /// 留言
        /// </summary>
        public string Comment { get; }

        /// <summary>
        /// 選取指令
        /// </summary>
        public ICommand SelectCommand { get; }

        /// <summary>
        /// 選取指令
        /// </summary>
        private void OnExecuteSelect()
        {
           // Clicked fires before IsSelect changes, so handlers still see the previous selection
           // state; with no subscribers nothing is raised.
           Clicked?.Invoke(this, EventArgs.Empty);
            // Each click raises Clicked again, but PropertyChanged only fires on the first
            // transition from false to true.
            this.IsSelect = true;
        }
    }
}
