/*
 * Turns the chosen document type into a page title and a web link. Setting DocumentType translates
 * the type's name into Title and appends it to the client's current domain to form Link, raising
 * change notifications for all three properties. Title and Link can only be changed through
 * DocumentType.
 */
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Common.Enums;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.FrontPage.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.FrontPage.ViewModels
{
    /// <summary>
    /// Shows the usage protocol or the privacy policy: a translated title and the document's page
    /// on the home page domain of the server (blank while the domain is unknown).
    /// </summary>
    public class UserDocumentPageViewModel : BasePageViewModel, IUserDocumentPageViewModel
    {
        private UserDocumentTypeEnum _documentType;
        private string _title;
        /// <summary>
        /// Starts as about:blank so the page has a valid link before any DocumentType is set.
        /// </summary>
        private string _link = "about:blank";

        public UserDocumentTypeEnum DocumentType
        {
            get => _documentType;
            set
            {
                _documentType = value;
                Title = TranslateHelper.Translate(value.ToString());
                var domain = AppManager.Instance.GetManager<IvCloudClientManager>().CurrentDomainName;
                // The domain is read on each set, so Link only follows a later domain change when
                // DocumentType is set again. Trimming the slash makes domain "srv/" and type Foo
                // give "srv/Foo"; an empty domain gives about:blank.
                Link = string.IsNullOrEmpty(domain) ? "about:blank" : $"{domain.TrimEnd('/')}/{value}";
                OnPropertyChanged(() => DocumentType);
            }
        }

        public string Title
        {
            get => _title;
            private set
            {
                _title = value;
                OnPropertyChanged(() => Title);
            }
        }

        public string Link
        {
            get => _link;
            private set
            {
                _link = value;
                OnPropertyChanged(() => Link);
            }
        }
    }
}
