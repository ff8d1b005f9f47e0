/*
 * Modal page for changing the text stored for the class entry whose id is given at construction.
 * Submit rejects blank text and sends the id and text through EditClassInfo. On success it raises
 * SubmitComplaint before the base submit handling runs; on failure the page stays open with a Fail
 * hint. IsBusy is set at the start and cleared before each return.
 */
using System;
using Alsaren.vCloud.Common.Client.Plugins.Teaching.Interfaces;
using Alsaren.IUS.Common.Client.Enums;
using Alsaren.IUS.Common.Client.Interfaces;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.Teaching.ViewModels
{
    /// <summary>
    /// 编辑班级课号资料
    /// </summary>
    public class EditClassInfoViewModel : ModalPageViewModel, IEditClassInfoViewModel
    {
        /// <summary>
        /// Raised only after a successful save and before the base submit runs, so listeners can
        /// refresh first.
        /// </summary>
        public event EventHandler SubmitComplaint;

        private string _id;

        private readonly ITeachingManager _teachingManager;
        private readonly IUIManager _uiManager;

        private string _content;
        public string Content
        {
            get { return _content; }
            set
            {
                if (_content != value)
                {
                    _content = value;
                    OnPropertyChanged(() => Content);
                }
            }
        }

        /// <summary>
        /// Both arguments default to empty strings, and empty content cannot be submitted until it
        /// is edited.
        /// </summary>
        public EditClassInfoViewModel(string id = "", string content = "")
        {
            _id = id;
            Content = content;
            _uiManager = AppManager.Instance.GetManager<IUIManager>();
            _teachingManager = AppManager.Instance.GetManager<ITeachingManager>();
        }

        protected override async void OnExecuteSubmitCommand(object o)
        {
            IsBusy = true;

            // Text made only of whitespace counts as empty.
            if (string.IsNullOrWhiteSpace(_content))
            {
                _uiManager.ShowHintMessage("EmptyDesignation");
                IsBusy = false;
                return;
            }

            var result = await _teachingManager.EditClassInfo(_id, _content);
            if (result)
            {
                _uiManager.ShowHintMessage("Success");
                SubmitComplaint?.Invoke(this, new EventArgs());
                base.OnExecuteSubmitCommand(o);
                IsBusy = false;
                return;
            }
            _uiManager.ShowHintMessage("Fail");

            IsBusy = false;
        }
    }
}
