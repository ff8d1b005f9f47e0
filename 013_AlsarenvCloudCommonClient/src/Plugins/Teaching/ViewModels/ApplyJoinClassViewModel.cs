/*
 * Dialog view model in which the current user asks to join a class by its id. Submitting first
 * checks the id, then calls the teaching manager and maps the returned ApplyState to a hint
 * message. The submit is passed on to the base handler only when the application comes back as
 * Applied. Every other state, or a thrown exception, only shows a hint.
 */
using System;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Teaching.Interfaces;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Plugins.Teaching.ViewModels
{
    public class ApplyJoinClassViewModel : ModalPageViewModel, IApplyJoinClassViewModel
    {
        #region Private Fields
        /// <summary>
        /// Backing field for ClassId; the setter raises a change only when the value actually
        /// differs.
        /// </summary>
        private string _classId;
        private readonly ITeachingManager _teachingManager;
        private readonly IUIManager _uiManager;
        #endregion

        #region Props
        public string ClassId
        {
            get => _classId;
            set
            {
                if (_classId != value)
                {
                    _classId = value;
                    OnPropertyChanged(() => ClassId);
                }
            }
        }
        #endregion

        #region Ctor
        public ApplyJoinClassViewModel()
        {
            _uiManager = AppManager.Instance.GetManager<IUIManager>();
            _teachingManager = AppManager.Instance.GetManager<ITeachingManager>();
        }
        #endregion

        #region Overridden
        /// <summary>
        /// This is an async void command handler, so exceptions from ApplyJoinClass are caught
        /// below rather than left to escape.
        /// </summary>
        protected override async void OnExecuteSubmitCommand(object o)
        {
            IsBusy = true;
            // Input that is null, empty or only whitespace sends no request; the hint fills the
            // format string with the translated ClassId label.
            if (string.IsNullOrWhiteSpace(_classId))
            {
                _uiManager.ShowHintMessage(string.Format(TranslateHelper.Translate("EmptyHintFormat"), TranslateHelper.Translate("ClassId")));
            }
            else
            {
                try
                {
                    // Surrounding spaces are trimmed before sending, so " 123 " is submitted as
                    // "123".
                    var result = await _teachingManager.ApplyJoinClass(_classId.Trim());
                    switch (result)
                    {
                        case ApplyState.Applied:
                            _uiManager.ShowHintMessage("ApplyJoinClassPending");
                            // The base submit handler runs only in this branch, after a pending
                            // application; the other outcomes leave the dialog state as it was.
                            base.OnExecuteSubmitCommand(o);
                            break;
                        case ApplyState.Exist:
                            _uiManager.ShowHintMessage("AlreadyInTheClass");
                            break;
                        case ApplyState.NotExist:
                            _uiManager.ShowHintMessage("ClassNotExist");
                            break;
                        default:
                            // Covers any ApplyState value not listed above with the generic
                            // failure hint.
                            _uiManager.ShowHintMessage("ApplyFail");
                            break;
                    }
                }
                catch (Exception)
                {
                    _uiManager.ShowHintMessage("ApplyFail");
                }
            }
            // IsBusy is reset on every outcome, including a failed request.
            IsBusy = false;
        }
        #endregion
    }
}
