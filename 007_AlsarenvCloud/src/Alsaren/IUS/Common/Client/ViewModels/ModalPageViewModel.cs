/*
 * Base for modal pages that close with a ModalPageResult of Submit, Close or UnSave, each set
 * before the close request is raised.
 */
using System.Linq.Expressions;

namespace Alsaren.IUS.Common.Client.ViewModels
{
    public abstract class ModalPageViewModel : BasePageViewModel
    {
        public ButtonCommand SubmitCommand { get; protected set; }
        public ModalPageResult Result { get; protected set; }
        
        protected ModalPageViewModel()
        {
            SubmitCommand = new ButtonCommand(OnExecuteSubmitCommand, "Submit");
        }

        protected virtual void OnExecuteSubmitCommand(object o)
        {
            Result = ModalPageResult.Submit;
            OnClosedRequest();
        }

        protected override void OnExecuteClose(object o)
        {
            Result = ModalPageResult.Close;
            base.OnExecuteClose(o);
        }

        protected void OnUnSaveClose(object o)
        {
            // Calls the base OnExecuteClose directly, skipping this class's override, which would
            // overwrite UnSave with Close.
            Result = ModalPageResult.UnSave;
            base.OnExecuteClose(o);
        }
    }
}
