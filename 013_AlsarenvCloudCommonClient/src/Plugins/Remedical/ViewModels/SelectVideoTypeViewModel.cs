/*
 * A modal page that offers two upload categories, Breast and Liver, each with a translated name
 * and a fixed AiType key. Submitting reports the first selected option through OnSelectVieoType
 * and then runs the base submit; with nothing selected it only shows a hint. Closing the page
 * reports null, so subscribers can tell a cancel from a choice.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Remedical.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.Remedical.ViewModels
{
    public class SelectVideoTypeViewModel : ModalPageViewModel, ISelectVideoTypeViewModel
    {
        private readonly IPlatformManager _platformManager;
        private readonly IUIManager _uIManager;

        public List<CasetypeOption> VideoCategoryOptions { get; }
        public event EventHandler<CasetypeOption> OnSelectVieoType;

        public SelectVideoTypeViewModel()
        {
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            _uIManager = AppManager.Instance.GetManager<IUIManager>();
            this.VideoCategoryOptions = new List<CasetypeOption>
            {
                new CasetypeOption { Name = TranslateHelper.Translate("Breast"), AiType = "Breast" },
                new CasetypeOption { Name = TranslateHelper.Translate("Liver"), AiType = "Liver" },
            };
            SubmitCommand.Description = TranslateHelper.Translate("Confirm");
        }

        protected override void OnExecuteSubmitCommand(object o)
        {
            // If several options are selected, the first in list order wins, so Breast takes
            // precedence over Liver.
            var result = VideoCategoryOptions.FirstOrDefault(f => f.IsSelect);
            if (result != null)
            {
                // The event is raised on a thread-pool task. Subscribers therefore run off the UI
                // thread and may still be running after the base submit returns.
                Task.Run(() =>
                {
                    OnSelectVieoType?.Invoke(this, result);
                });
                base.OnExecuteSubmitCommand(o);
            }
            else
            {
                _platformManager.MainDispatcher.Invoke(() =>
                {
                    _uIManager.ShowHintMessage("PleaseSelectUploadedType");
                });
            }
        }

        /// <summary>
        /// Raising the event with null before the base close tells subscribers that no category was
        /// chosen.
        /// </summary>
        protected override void OnExecuteClose(object o)
        {
            OnSelectVieoType?.Invoke(this, null);
            base.OnExecuteClose(o);
        }
    }

    public class CasetypeOption: NotificationObject
    {
        public string Name { get; set; }

        public string AiType { get; set; }

        private bool _isSelect;

        public bool IsSelect
        {
            get
            {
                return _isSelect;
            }
            set
            {
                if (_isSelect != value)
                {
                    _isSelect = value;
                    base.OnPropertyChanged(() => IsSelect);
                }
            }
        }
    }
}
