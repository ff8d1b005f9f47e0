/*
 * Modal page that edits the content of one class, identified by the id given to the constructor.
 * On submit, blank content only produces a hint. Otherwise the manager's EditClassInfo is awaited.
 * On success, SubmitComplaint is raised and the base submit runs; on failure, only a "Fail" hint
 * is shown.
 */
using System;

using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Teaching.Implementations;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Teaching.Interfaces;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Teaching.ViewModels
{
    public class EditClassInfoViewModel : ModalPageViewModel, IEditClassInfoViewModel
    {
        private string _id;

        /// <summary>
        /// Raised only after a successful edit, before the base submit handling runs.
        /// </summary>
        public event EventHandler SubmitComplaint;

        private readonly ITeachingManager _teachingManager;

        private readonly IUIManager _uiManager;

        private string _content;

        public string Content
        {
            get => _content;
            set
            {
                if (_content != value)
                {
                    _content = value;
                    OnPropertyChanged(() => Content);
                }
            }
        }

        private string _reply;

        /// <summary>
        /// Both arguments default to empty. The content is set through the property, so the initial
        /// value also raises change notification.
        /// </summary>
        public EditClassInfoViewModel(string id = "", string content="" ) 
        {
            _id = id;
            Content = content;
            _uiManager = AppManager.Instance.GetManager<IUIManager>();
            _teachingManager = AppManager.Instance.GetManager<ITeachingManager>();
        }
        protected override async void OnExecuteSubmitCommand(object o)
        {
            IsBusy = true;
            // Null, empty or whitespace-only content is rejected before any call to the manager.
            if (string.IsNullOrWhiteSpace(_content))
            {
                _uiManager.ShowHintMessage("EmptyDesignation");
            }
            else
            {
                var success = await _teachingManager.EditClassInfo(_id, _content);
                if (success)
                {
                    _uiManager.ShowHintMessage("Success");
                    SubmitComplaint?.Invoke(this, new EventArgs());
                    // The base submit runs only on success, so a failed edit keeps the page open
                    // with the content the user entered.
                    base.OnExecuteSubmitCommand(o);
                }
                else
                {
                    _uiManager.ShowHintMessage("Fail");
                }
            }
            IsBusy = false;
        }
    }
}
