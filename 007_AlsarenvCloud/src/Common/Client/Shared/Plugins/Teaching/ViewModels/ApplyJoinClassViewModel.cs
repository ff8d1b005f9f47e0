/*
 * Backs a modal form where the user enters a class id and applies to join that class. Submitting
 * rejects a blank id, sends the trimmed id to the teaching manager and maps the returned
 * ApplyState to a hint. The base submit runs only for a pending application; every other outcome
 * just shows its hint.
 */
using System;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Teaching.Interfaces;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Teaching.ViewModels
{
    public class ApplyJoinClassViewModel : ModalPageViewModel, IApplyJoinClassViewModel
    {
        string _classId;
        readonly ITeachingManager _teachingManager;
        readonly IUIManager _uiManager;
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

        public ApplyJoinClassViewModel()
        {
            _uiManager = AppManager.Instance.GetManager<IUIManager>();
            _teachingManager = AppManager.Instance.GetManager<ITeachingManager>();
        }

        protected override async void OnExecuteSubmitCommand(object o)
        {
            IsBusy = true;
            // The blank check uses the untrimmed text, so whitespace-only input is rejected here,
            // while surrounding spaces are removed before the request.
            if (string.IsNullOrWhiteSpace(ClassId))
            {
                _uiManager.ShowHintMessage(string.Format(TranslateHelper.Translate("EmptyHintFormat"), TranslateHelper.Translate("ClassId")));
            }
            else
            {
                try
                {
                    var state = await _teachingManager.ApplyJoinClass(ClassId.Trim());
                    switch (state)
                    {
                        // Per its hint, this state marks an application awaiting approval. It is
                        // the only case that goes on to the base submit.
                        case ApplyState.NoApproval:
                            _uiManager.ShowHintMessage(nameof(Texts.ApplyJoinClassPending));
                            base.OnExecuteSubmitCommand(o);
                            break;
                        case ApplyState.Passed:
                            _uiManager.ShowHintMessage(nameof(Texts.AlreadyInTheClass));
                            break;
                        case ApplyState.Invalid:
                            _uiManager.ShowHintMessage(nameof(Texts.ClassNotExist));
                            break;
                        default:
                            _uiManager.ShowHintMessage(nameof(Texts.ApplyFail));
                            break;
                    }
                }
                catch (Exception)
                {
                    _uiManager.ShowHintMessage(nameof(Texts.ApplyFail));
                }
            }
            IsBusy = false;
        }
    }
}
