/*
 * Shared base for term categories and applications. The element level decides whether the edit,
 * delete and confirm commands are shown. An editing flag is tracked and copied into the
 * diagnosis-term manager. Every instance writes that flag to the same manager, so the manager
 * holds whatever the last element set. Subclasses override OnDelete and reopen editing by setting
 * IsEditing when a rename is refused.
 */
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.DiagnosisTerm.Data;

namespace Alsaren.vCloud.Common.Client.Plugins.DiagnosisTerm.ViewModels
{
    /// <summary>
    /// 术语元素基类
    /// </summary>
    public class TermElementViewModel : ViewModel
    {
        /// <summary>
        /// 术语管理器
        /// </summary>
        private readonly IDiagnosisTermManager _termManager;

        /// <summary>
        /// 是否正在编辑
        /// </summary>
        private bool _isEditing;

        /// <summary>
        /// 是否正在编辑
        /// </summary>
        public bool IsEditing
        {
            get
            {
                return _isEditing;
            }
            set
            {
                if (_isEditing != value)
                {
                    _isEditing = value;
                    OnPropertyChanged("IsEditing");
                    // The value is copied into the shared manager only when the flag actually
                    // changes.
                    _termManager.IsEditing = value;
                }
            }
        }

        /// <summary>
        /// 更改当前显示内容
        /// </summary>
        public bool IsDescription => _termManager.IsDescription;

        /// <summary>
        /// 是否是用户自定义术语
        /// </summary>
        public bool IsUserdefined { get; protected set; }

        /// <summary>
        /// 术语修改命令
        /// </summary>
        public ButtonCommand Edit { get; protected set; }

        /// <summary>
        /// 术语删除命令
        /// </summary>
        public ButtonCommand Delete { get; protected set; }

        /// <summary>
        /// 确认修改
        /// </summary>
        public ButtonCommand Confirm { get; protected set; }

        /// <summary>
        /// 取消修改
        /// </summary>
        public ButtonCommand EndEdit { get; protected set; }

        /// <summary>
        /// 术语类
        /// </summary>
        /// <param name="level">术语等级</param>
        public TermElementViewModel(TermElementLevel level)
        {
            Edit = new ButtonCommand(OnEdit);
            Delete = new ButtonCommand(OnDelete);
            Confirm = new ButtonCommand(OnConfirm);
            EndEdit = new ButtonCommand(OnEndEdit);
            // Only user-level elements get visible Edit, Delete and Confirm commands; the
            // visibility of EndEdit is not set here.
            IsUserdefined = level == TermElementLevel.User;
            Edit.IsVisible = IsUserdefined;
            Delete.IsVisible = IsUserdefined;
            Confirm.IsVisible = IsUserdefined;

            // Fetched after the commands are built. Nothing in the constructor sets IsEditing, so
            // its setter cannot run before this assignment.
            _termManager = AppManager.Instance.GetManager<IDiagnosisTermManager>();
        }

        /// <summary>
        /// 结束编辑
        /// </summary>
        /// <param name="o"></param>
        private void OnEndEdit(object o)
        {
            IsEditing = false;
        }

        /// <summary>
        /// 编辑
        /// </summary>
        /// <param name="o"></param>
        protected virtual void OnEdit(object o)
        {
            IsEditing = true;
        }

        /// <summary>
        /// 确认
        /// </summary>
        /// <param name="o"></param>
        protected virtual void OnConfirm(object o)
        {
            // Confirm only clears the flag in this class; subclasses can override it.
            IsEditing = false;
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="o"></param>
        protected virtual void OnDelete(object o)
        {

        }

    }
}
