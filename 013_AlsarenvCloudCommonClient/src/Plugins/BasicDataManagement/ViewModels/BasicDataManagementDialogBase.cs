using System;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.BasicDataManagement.ViewModels
{
    /// <summary>
    /// Class BasicDataManagementDialogBase.
    /// </summary>
    public abstract class BasicDataManagementDialogBase : ModalPageViewModel
    {
        /// <summary>
        /// The user interface manager
        /// </summary>
        protected IUIManager UiManager;

        /// <summary>
        /// Occurs when a new element has been created.
        /// </summary>
        public event Action NewElementCreated = () => { };
        /// <summary>
        /// The mac view
        /// </summary>
        public Action MacViewCallback;

        /// <summary>
        /// Called when [submit].
        /// </summary>
        /// <param name="obj">The object.</param>
        protected abstract void OnSubmit(object obj);

        /// <summary>
        /// Gets a value indicating whether this instance is create new.
        /// </summary>
        /// <value><c>true</c> if this instance is create new; otherwise, <c>false</c>.</value>
        public bool IsCreateNew { get; }

        /// <summary>
        /// Gets or sets the dialog title.
        /// </summary>
        /// <value>The dialog title.</value>
        public string DialogTitle { get; set; }

        /// <summary>
        /// Recomputed on every read from DialogTitle; it does not raise its own change notification
        /// when the title changes.
        /// </summary>
        public string DialogTitleTranslate => TranslateHelper.Translate(DialogTitle);

        /// <summary>
        /// Initializes a new instance of the <see cref="BasicDataManagementDialogBase"/> class.
        /// </summary>
        /// <param name="isCreateNew">if set to <c>true</c> [is create new].</param>
        public BasicDataManagementDialogBase(bool isCreateNew)
        {
            // Fixed at construction, so a dialog cannot switch between create and edit mode later.
            IsCreateNew = isCreateNew;
            // The UI manager is fetched here so derived dialogs can use it inside their own
            // constructors.
            UiManager = AppManager.Instance.GetManager<IUIManager>();
            // Binds the submit button to the derived class's OnSubmit; derived constructors run
            // after this, so OnSubmit must not rely on their fields being set.
            SubmitCommand = new ButtonCommand(OnSubmit);
        }

        /// <summary>
        /// Gets the reset command.
        /// </summary>
        /// <value>The reset command.</value>
        public ButtonCommand ResetCommand
        {
            // Never assigned in the shown code, so it stays null unless a derived class sets it.
            get;
            private set;
        }

        /// <summary>
        /// Gets the submit command.
        /// </summary>
        /// <value>The submit command.</value>
        public ButtonCommand SubmitCommand
        {
            get;
            private set;
        }
    }
}
