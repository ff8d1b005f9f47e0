/*
 * A row for a contact found among the user's contacts. It shows the friend status and sends a
 * friend request when the add button is used. The constructor sets the initial label and add state
 * from IsFriend and from whether a request was already sent. AddCommandExecute calls
 * ContactsManager.ApplyContactAsync and updates the row from the result. If the other user has
 * already applied, the user can accept that application instead.
 */
using System;
using Alsaren.IUS.Common.Client.Enums;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;

namespace Alsaren.vCloud.Common.Client.ViewModels
{
    public class ContactCellViewModel : ContactBaseViewModel
    {
        private readonly ContactInfo _contactInfo;
        public event EventHandler<bool> AddContact;

        /// <summary>
        /// Friends get "HasAdded" with the button hidden. Everyone else gets "AlreadySent", with
        /// the button hidden only if hasAlreadySent is true.
        /// </summary>
        public ContactCellViewModel(ContactInfo contactInfo, bool hasAlreadySent) : base("Add")
        {
            _contactInfo = contactInfo;
            DisplayName = contactInfo.UserAddress.DisplayName;
            SetUserAvatar(contactInfo.UserAddress.SmallAvatar);
            Summary = TranslateHelper.Translate("MobileContact") + ":" + contactInfo.ContactName;

            if (contactInfo.IsFriend)
            {
                SetAddedText(contactInfo.IsFriend, true);
            }
            else
            {
                SetAddedText(hasAlreadySent, false);
            }
        }

        /// <summary>
        /// async void, so all failures are caught below and shown as "ApplyFail".
        /// </summary>
        protected override async void AddCommandExecute(object obj)
        {
            try
            {
                // A row already marked as added does not send again.
                if (HasBeenAdded)
                {
                    return;
                }

                // AddContact is raised with true while the request runs and with false after it.
                // It is also reset to false if the call throws.
                OnAddContact(true);
                var result = await ContactsManager.ApplyContactAsync(_contactInfo.UserAddress.Id, "");
                OnAddContact(false);
                // Both success and an existing request leave the row marked "AlreadySent"; other
                // results not listed change nothing.
                switch (result.Result)
                {
                    case ApplyResult.ApplyAlreadyExist:
                    case ApplyResult.Success:
                        SetAddedText(true, false);
                        break;
                    // The other user already applied, so after a Yes their application is accepted
                    // by ApplyId and the row becomes "HasAdded".
                    case ApplyResult.ApplyAlreadyRequestByOther:
                        var commandResult = await UiManager.ShowMessageBoxAsync("Prompt", "ApplyAlreadyRequestByOther",
                                                   MessageBoxButtonEnum.YesNo) ==
                                               MessageBoxResult.Yes;
                        if (commandResult)
                        {
                            var applyInfo = new LocalApplyFriendInfo
                            {
                                Id = result.ApplyId,
                            };
                            await ContactsManager.AcceptBeFriendAsync(applyInfo);
                            SetAddedText(true, true);
                        }

                        break;
                    case ApplyResult.Fail:
                        UiManager.ShowHintMessage("ApplyFail");
                        break;
                }
            }
            catch (Exception ex)
            {
                // Resets the busy signal, since the call may have thrown before the
                // OnAddContact(false) after the await.
                Logger.WriteLineError($"Add contact error:{ex}");
                OnAddContact(false);
                UiManager.ShowHintMessage("ApplyFail");
            }
        }

        /// <summary>
        /// hasAdded hides the add button, and isAdded picks the label: true gives "HasAdded", false
        /// gives "AlreadySent".
        /// </summary>
        private void SetAddedText(bool hasAdded, bool isAdded)
        {
            AddedText = isAdded ? "HasAdded" : "AlreadySent";
            HasBeenAdded = hasAdded;
        }

        private void OnAddContact(bool status)
        {
            AddContact?.Invoke(this, status);
        }
    }
}
