/*
 * Shared base for the basic data dialogs. It fixes create or edit mode once at construction,
 * fetches the UI manager for hints, and binds SubmitCommand to the derived class's OnSubmit.
 * DialogTitleTranslate returns the translation of DialogTitle.
 */
using System;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Plugins.BasicDataManagement.Interfaces;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.BasicDataManagement.ViewModels
{
    public abstract class BasicDataManagementDialogBase : ModalPageViewModel
    {
        protected IUIManager UiManager;

        /// <summary>
        /// Starts with an empty handler, so raising the event needs no null check.
        /// </summary>
        public event Action NewElementCreated = () => { };

        public Action MacViewCallback;

        protected abstract void OnSubmit(object obj);

        public bool IsCreateNew { get; }

        public string DialogTitle { get; set; }

        public string DialogTitleTranslate
        {
            get => IUS.Common.Utilities.TranslateHelper.Translate(DialogTitle);
        }

        /// <summary>
        /// SubmitCommand only stores the delegate and does not call it, so the abstract OnSubmit
        /// runs later, when the command fires.
        /// </summary>
        public BasicDataManagementDialogBase(bool isCreateNew)
        {
            IsCreateNew = isCreateNew;
            UiManager = AppManager.Instance.GetManager<IUIManager>();
            SubmitCommand = new ButtonCommand(OnSubmit, "", null);
        }

        public ButtonCommand ResetCommand { get; private set; }

        public ButtonCommand SubmitCommand { get; private set; }
    }
}
