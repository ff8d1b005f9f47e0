/*
 * Builds the native Android views for chat message cells and keeps them updated. GetCellCore looks
 * up the cell's exact runtime type in _cellTemplateCreator and calls the matching Create method.
 * That method inflates a layout, copies text, images and state from the cell, and wires click
 * handlers; the view it returns is kept in _cellTemplate. OnCellPropertyChanged later edits that
 * stored view in place when status, time, preview image or audio state change. The click handlers
 * and the popup menu's confirm event read the renderer's Cell, not the clicked view, and run the
 * cell's commands or change no-speaking state on the course page's view model.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using vCloud.Android.Renderers.Audio;
using vCloud.Android.Utilities;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Community.ViewModels.Messages;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Community.ViewModels.Messages.My;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Community.ViewModels.Messages.Other;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Training.ViewModels;
using Alsaren.vCloud.Mobile.Utilities;
using Alsaren.vCloud.Mobile.View.Controls.Chat;
using Alsaren.vCloud.Mobile.View.Controls.Chat.Messages;
using Alsaren.vCloud.Mobile.View.Controls.Chat.Messages.My;
using Alsaren.vCloud.Mobile.View.Controls.Chat.Messages.Other;
using Alsaren.vCloud.Mobile.View.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using RelativeLayout = Android.Widget.RelativeLayout;

namespace vCloud.Android.Renderers
{
    /// <summary>
    /// Chat ListView Cell Renderer.
    /// </summary>
    internal class ChatViewCellRenderer : ViewCellRenderer
    {
        /// <summary>
        /// Cell template.
        /// </summary>
        private global::Android.Views.View _cellTemplate;

        /// <summary>
        /// View create method dictionary depend on cell.
        /// </summary>
        private readonly Dictionary<Type, Func<Cell, LayoutInflater, global::Android.Views.View>> _cellTemplateCreator;

        /// <summary>
        /// 静音提示菜单
        /// </summary>
        private readonly PopupMenu _popupMenu;

        /// <summary>
        /// Initializes a new instance of the <see cref="ChatViewCellRenderer"/> class.
        /// </summary>
        public ChatViewCellRenderer()
        {
            // A single popup menu is created per renderer and shared by every avatar click. The
            // bool it raises on ConfirmEvent goes to OnSetOrCancelNoSpeaking.
            _popupMenu = new PopupMenu(Forms.Context, "NoSpeaking", "Cancel");
            _popupMenu.ConfirmEvent += OnSetOrCancelNoSpeaking;
            // Keys are exact runtime types, because GetCellCore looks them up with item.GetType().
            // A subclass of any type listed here finds no entry and falls through to the fallback
            // in GetCellCore.
            _cellTemplateCreator = new Dictionary<Type, Func<Cell, LayoutInflater, global::Android.Views.View>>
            {
                { typeof(MyTextMessageViewCell), CreateMyTextView },
                { typeof(OtherTextMessageViewCell), CreateOtherTextView },
                { typeof(MyAudioMessageViewCell), CreateMyAudioView },
                { typeof(OtherAudioMessageViewCell), CreateOtherAudioView },
                { typeof(SystemMessageViewCell), CreateSystemMessageView },
                { typeof(MyImageMessageViewCell), CreateMyImageView },
                { typeof(OtherImageMessageViewCell), CreateOtherImageView },
                { typeof(MyLiveMessageViewCell), CreateMyLiveMessageView },
                { typeof(OtherLiveMessageViewCell), CreateOtherLiveMessageView },
                { typeof(MyExamRecordMessageViewCell), CreateMyExamRecordMessageView },
                { typeof(OtherExamRecordMessageViewCell), CreateOtherExamRecordMessageView },
            };
        }

        /// <summary>
        /// 创建他人考试记录消息视图.
        /// </summary>
        /// <param name="cell">Cell.</param>
        /// <param name="inflater">Inflater.</param>
        /// <returns>View.</returns>
        private global::Android.Views.View CreateOtherExamRecordMessageView(Cell cell, LayoutInflater inflater)
        {
            // Every creator repeats this pattern: a type test that yields the typed cell, or an
            // ArgumentException on mismatch. Since GetCellCore picks the creator by exact type,
            // the throw is reached only if an entry pairs a type with the wrong creator.
            if (cell is OtherExamRecordMessageViewCell otherCell)
            {
                // The layout is inflated with no parent and attachToRoot false, so the view is
                // detached until the list adds it. The cast requires the layout's root element to
                // be a RelativeLayout; any other root throws InvalidCastException here.
                var relativeLayout = (RelativeLayout)inflater.Inflate(Resource.Layout.other_exam_record_message_cell, null, false);
                var contentLayout = relativeLayout.FindViewById(Resource.Id.examContentLayout);
                // This layout uses examContentLayout as its tap target, while most of the other
                // layouts use content. A tap runs the cell's TouchCommand through OnMessageClick.
                contentLayout.Click += OnMessageClick;
                var descriptionView = relativeLayout.FindViewById<TextView>(Resource.Id.examDescriptionView);
                descriptionView.Text = otherCell.TapDescription;
                var trainingView = relativeLayout.FindViewById<TextView>(Resource.Id.patientNameView);
                trainingView.Text = otherCell.PatientName;
                var organizationView = relativeLayout.FindViewById<TextView>(Resource.Id.organizationView);
                organizationView.Text = otherCell.OrganizationName;
                var terminalView = relativeLayout.FindViewById<TextView>(Resource.Id.terminalNameView);
                terminalView.Text = otherCell.TerminalName;
                // Only other-user layouts hook avatar clicks. Those layouts reuse the id
                // myAvatarView, and the click shows either the mute menu or the profile, depending
                // on ChatView.AvatarState.
                relativeLayout.FindViewById<ImageView>(Resource.Id.myAvatarView).Click += OnAvatarClicked;
                // Fills the sender name, avatar and formatted time shared by all other-user cells.
                CreateOtherCellCommon(relativeLayout, otherCell);
                return relativeLayout;
            }

            throw new ArgumentException("other exam record cell not match");
        }

        /// <summary>
        /// Which user was clicked comes from the renderer's Cell, not from sender. In Course mode
        /// the menu opens anchored to the avatar. In Chat mode the cell's ShowProfileCommand runs.
        /// Any other AvatarState, a view model that is not UserMessageBaseViewModel, or a parent
        /// that is not a ChatView does nothing, apart from userId becoming null.
        /// </summary>
        private void OnAvatarClicked(object sender, EventArgs e)
        {
            if (Cell is UserMessageBaseViewCell userCell)
            {
                var model = userCell.BindingContext as UserMessageBaseViewModel;
                string userId = model?.UserId;
                // FindParentElement<ContentView> returns the nearest ContentView ancestor. The
                // handler continues only when that ancestor is a ChatView.
                var parentPage = userCell.FindParentElement<ContentView>();
                if (parentPage is ChatView chatView)
                {
                    if (chatView.AvatarState == AvatarStateEnum.Course)
                    {
                        if (sender is ImageView senderView)
                        {
                            var contentPage = chatView.FindParentElement<PrimaryContentPage>();
                            // The mute state is known only when the enclosing PrimaryContentPage
                            // is bound to a CourseLivePageViewModel.
                            if (contentPage.BindingContext is CourseLivePageViewModel vm)
                            {
                                // The flag is true only when some student has both a matching
                                // StudentId and IsNoSpeaking set. For example, a student with
                                // matching id but IsNoSpeaking false gives false, and so does
                                // having no matching student at all.
                                bool isNoSpeaking = vm.Students.FirstOrDefault(s => s.StudentId == userId && s.IsNoSpeaking) != null;
                                // The current mute flag and the alternate caption go to the menu.
                                // Whatever bool the menu confirms comes back through ConfirmEvent.
                                _popupMenu.Show(senderView, isNoSpeaking, "CancelNoSpeaking");
                            }
                        }
                    }
                    else if (chatView.AvatarState == AvatarStateEnum.Chat)
                    {
                        userCell.ShowProfileCommand?.Execute(null);
                    }
                }
            }
        }

        /// <summary>
        /// 创建我的考试记录消息视图.
        /// </summary>
        /// <returns> View.</returns>
        /// <param name="cell">Cell.</param>
        /// <param name="inflater">Inflater.</param>
        private global::Android.Views.View CreateMyExamRecordMessageView(Cell cell, LayoutInflater inflater)
        {
            if (cell is MyExamRecordMessageViewCell myCell)
            {
                var relativeLayout = (RelativeLayout)inflater.Inflate(Resource.Layout.my_exam_record_message_cell, null, false);
                // Own-message layouts use the id content as the tap target.
                var contentLayout = relativeLayout.FindViewById(Resource.Id.content);
                contentLayout.Click += OnMessageClick;
                var descriptionView = relativeLayout.FindViewById<TextView>(Resource.Id.examDescriptionView);
                descriptionView.Text = myCell.TapDescription;
                var trainingView = relativeLayout.FindViewById<TextView>(Resource.Id.patientNameView);
                trainingView.Text = myCell.PatientName;
                var organizationView = relativeLayout.FindViewById<TextView>(Resource.Id.organizationView);
                organizationView.Text = myCell.OrganizationName;
                var terminalView = relativeLayout.FindViewById<TextView>(Resource.Id.terminalNameView);
                terminalView.Text = myCell.TerminalName;
                // Own messages get no avatar click handler. SetMyMessageCommon fills the avatar,
                // the time and the send-status icon instead.
                SetMyMessageCommon(relativeLayout, myCell);
                return relativeLayout;
            }

            throw new ArgumentException("my exam record cell not match");
        }

        /// <summary>
        /// 创建他人教学消息视图.
        /// </summary>
        /// <returns> View.</returns>
        /// <param name="cell">Cell.</param>
        /// <param name="inflater">Inflater.</param>
        private global::Android.Views.View CreateOtherLiveMessageView(Cell cell, LayoutInflater inflater)
        {
            if (cell is OtherLiveMessageViewCell otherCell)
            {
                var relativeLayout = (RelativeLayout)inflater.Inflate(Resource.Layout.other_live_message_cell, null, false);
                // The avatar handler is attached before the common fields are filled. The order
                // does not matter, because the handler only reads Cell when it fires.
                relativeLayout.FindViewById<ImageView>(Resource.Id.myAvatarView).Click += OnAvatarClicked;
                var contentLayout = relativeLayout.FindViewById(Resource.Id.contentLayout);
                contentLayout.Click += OnMessageClick;
                var descriptionView = relativeLayout.FindViewById<TextView>(Resource.Id.tapDescriptionView);
                descriptionView.Text = otherCell.TapDescription;
                // Live-message cells show TerminalDisplayName. Exam-record cells instead show the
                // patient, organization and terminal names separately.
                var terminalView = relativeLayout.FindViewById<TextView>(Resource.Id.terminalDisplayView);
                terminalView.Text = otherCell.TerminalDisplayName;
                CreateOtherCellCommon(relativeLayout, otherCell);
                return relativeLayout;
            }

            throw new ArgumentException("other live image cell not match");
        }

        /// <summary>
        /// 创建我的教学消息视图.
        /// </summary>
        /// <param name="cell">Message cell.</param>
        /// <param name="inflater">Inflater.</param>
        /// <returns> View.</returns>
        private global::Android.Views.View CreateMyLiveMessageView(Cell cell, LayoutInflater inflater)
        {
            if (cell is MyLiveMessageViewCell myCell)
            {
                var relativeLayout = (RelativeLayout)inflater.Inflate(Resource.Layout.my_live_message_cell, null, false);
                var contentLayout = relativeLayout.FindViewById(Resource.Id.content);
                contentLayout.Click += OnMessageClick;
                var descriptionView = relativeLayout.FindViewById<TextView>(Resource.Id.tapDescriptionView);
                descriptionView.Text = myCell.TapDescription;
                var terminalView = relativeLayout.FindViewById<TextView>(Resource.Id.terminalDisplayView);
                terminalView.Text = myCell.TerminalDisplayName;
                SetMyMessageCommon(relativeLayout, myCell);
                return relativeLayout;
            }

            throw new ArgumentException("my live image cell not match");
        }

        /// <summary>
        /// Sets my message common.
        /// </summary>
        /// <param name="relativeLayout">RelativeLayout.</param>
        /// <param name="myCell">My message cell.</param>
        private void SetMyMessageCommon(RelativeLayout relativeLayout, MyMessageBaseViewCell myCell)
        {
            // These three ids must exist in every own-message layout, since this method looks them
            // up without null checks.
            relativeLayout.FindViewById<ImageView>(Resource.Id.myAvatarView).SetImageBitmap(GetUserAvatar(myCell));
            relativeLayout.FindViewById<TextView>(Resource.Id.messageTimeView).Text = GetLocalMessageTime(myCell);
            // sendStatusView is the same view that OnCellPropertyChanged later updates when
            // StatusImage changes.
            relativeLayout.FindViewById<ImageView>(Resource.Id.sendStatusView).SetImageBitmap(ImageSourceToBitmapHelper.GetImage(myCell.StatusImage));
        }

        /// <summary>
        /// 创建他人图片消息视图.
        /// </summary>
        /// <param name="cell">Other image cell.</param>
        /// <param name="inflater">Inflater.</param>
        /// <returns> View.</returns>
        private global::Android.Views.View CreateOtherImageView(Cell cell, LayoutInflater inflater)
        {
            if (cell is OtherImageMessageViewCell otherCell)
            {
                var relativeLayout = (RelativeLayout)inflater.Inflate(Resource.Layout.other_image_message_cell, null, false);
                relativeLayout.FindViewById<ImageView>(Resource.Id.myAvatarView).Click += OnAvatarClicked;
                var contentLayout = relativeLayout.FindViewById(Resource.Id.content);
                contentLayout.Click += OnMessageClick;
                var imageView = relativeLayout.FindViewById<ImageView>(Resource.Id.messageImageView);
                // GetImage decodes only stream-backed image sources. The bitmap is then used both
                // as the image content and as the basis for sizing the frame.
                var image = GetImage(otherCell.PreviewImage);
                imageView.SetImageBitmap(image);
                ScaleImageView(image, imageView);
                CreateOtherCellCommon(relativeLayout, otherCell);
                return relativeLayout;
            }

            throw new ArgumentException("other image cell not match");
        }

        /// <summary>
        /// 创建我的图片消息视图.
        /// </summary>
        /// <returns> View.</returns>
        /// <param name="cell">MyImageMessageViewCell.</param>
        /// <param name="inflater">Inflater.</param>
        private global::Android.Views.View CreateMyImageView(Cell cell, LayoutInflater inflater)
        {
            if (cell is MyImageMessageViewCell myCell)
            {
                var relativeLayout = (RelativeLayout)inflater.Inflate(Resource.Layout.my_image_message_cell, null, false);
                var contentLayout = relativeLayout.FindViewById(Resource.Id.content);
                contentLayout.Click += OnMessageClick;
                SetMyMessageCommon(relativeLayout, myCell);
                var imageView = relativeLayout.FindViewById<ImageView>(Resource.Id.messageImageView);
                var image = GetImage(myCell.PreviewImage);
                // A PreviewImage that is not a StreamImageSource gives null. The image view then
                // keeps its layout's default content and size.
                if (image != null)
                {
                    imageView.SetImageBitmap(image);
                    ScaleImageView(image, imageView);
                }

                return relativeLayout;
            }

            throw new ArgumentException("my image cell not match");
        }

        /// <summary>
        /// 按图片宽高比缩放图片框.
        /// </summary>
        private void ScaleImageView(Bitmap image, ImageView imageView)
        {
            // ImageScaleHelper works out the target size from the bitmap's dimensions. Both values
            // are copied into the existing layout params, which are then assigned back.
            // Reassigning the params makes Android request a new layout with the new size, which
            // matters when this runs again from OnCellPropertyChanged on a view already shown.
            var imageSize = ImageScaleHelper.GetImageSize(image);
            var param = imageView.LayoutParameters;
            param.Height = imageSize.Height;
            param.Width = imageSize.Width;
            imageView.LayoutParameters = param;
        }

        /// <summary>
        /// 创建系统消息视图.
        /// </summary>
        /// <returns> View.</returns>
        /// <param name="cell">SystemMessageViewCell.</param>
        /// <param name="inflater">Inflater.</param>
        private global::Android.Views.View CreateSystemMessageView(Cell cell, LayoutInflater inflater)
        {
            // System messages show only text: no avatar, no time and no click handlers, so taps on
            // them run no command.
            if (cell is SystemMessageViewCell systemMessageViewCell)
            {
                var relativeLayout = (RelativeLayout)inflater.Inflate(Resource.Layout.system_message_cell, null, false);
                var messageView = relativeLayout.FindViewById<TextView>(Resource.Id.systemMessageView);
                messageView.Text = systemMessageViewCell.Text;
                return relativeLayout;
            }

            throw new ArgumentException("system cell not match");
        }

        /// <summary>
        /// 创建他人音频消息视图.
        /// </summary>
        /// <returns> View.</returns>
        /// <param name="cell">OtherAudioMessageViewCell.</param>
        /// <param name="inflater">Inflater.</param>
        private global::Android.Views.View CreateOtherAudioView(Cell cell, LayoutInflater inflater)
        {
            if (cell is OtherAudioMessageViewCell otherCell)
            {
                var relativeLayout = (RelativeLayout)inflater.Inflate(Resource.Layout.other_audio_message_cell, null, false);
                var content = relativeLayout.FindViewById(Resource.Id.content);
                relativeLayout.FindViewById<ImageView>(Resource.Id.myAvatarView).Click += OnAvatarClicked;
                content.Click += OnMessageClick;
                // The waveform bar's width comes from the duration through AudioCellHelper. Its
                // params are edited in place, which is enough here because the view has not been
                // laid out yet.
                var size = relativeLayout.FindViewById(Resource.Id.wavLength);
                size.LayoutParameters.Width = AudioCellHelper.GetWidth(otherCell.DurationInSeconds);
                var animationView = relativeLayout.FindViewById(Resource.Id.otherSoundIndicator);
                // The play animation is wired only when the cell's BindingContext is the matching
                // audio view model. Otherwise Play events never reach this view.
                if (cell.BindingContext is OtherAudioMessageViewModel vm)
                {
                    // The handler is attached to the view model only while this view is on
                    // screen, so a reused view model holds one handler per visible view.
                    void OnPlay(object sender, string audioPath) { AudioPlayer.Instance.Start(audioPath, animationView); }
                    // OnPlay is one local-function delegate captured by both lambdas, so the -= on
                    // detach removes exactly the instance added on attach.
                    animationView.ViewAttachedToWindow += (s, e) => { vm.Play += OnPlay; };
                    animationView.ViewDetachedFromWindow += (s, e) => { vm.Play -= OnPlay; };
                }

                // For received audio, sendStatusView serves as the not-yet-downloaded dot and
                // hasReadIndicator as the not-yet-played dot. Each is visible while its flag is
                // false. Invisible rather than Gone keeps their space, so the layout does not
                // shift when they hide.
                var unReadIndicator = relativeLayout.FindViewById<ImageView>(Resource.Id.sendStatusView);
                unReadIndicator.Visibility = otherCell.HasDownloaded ? ViewStates.Invisible : ViewStates.Visible;
                var readIndicator = relativeLayout.FindViewById<ImageView>(Resource.Id.hasReadIndicator);
                readIndicator.Visibility = otherCell.HasPlayed ? ViewStates.Invisible : ViewStates.Visible;
                CreateOtherCellCommon(relativeLayout, otherCell);
                // The duration label shows the raw number of seconds with no unit or rounding. For
                // example, 7 shows as "7".
                relativeLayout.FindViewById<TextView>(Resource.Id.secondLabel).Text = string.Format("{0}", otherCell.DurationInSeconds);
                return relativeLayout;
            }

            throw new ArgumentException("Other audio cell not match");
        }

        /// <summary>
        /// 创建他人文本消息视图.
        /// </summary>
        /// <returns> View.</returns>
        /// <param name="cell">OtherTextMessageViewCell.</param>
        /// <param name="inflater">Inflater.</param>
        private global::Android.Views.View CreateOtherTextView(Cell cell, LayoutInflater inflater)
        {
            if (cell is OtherTextMessageViewCell otherCell)
            {
                var relativeLayout = (RelativeLayout)inflater.Inflate(Resource.Layout.other_text_message_cell, null, false);
                relativeLayout.FindViewById<ImageView>(Resource.Id.myAvatarView).Click += OnAvatarClicked;
                var textView = relativeLayout.FindViewById<TextView>(Resource.Id.messageTextView);
                textView.Click += OnMessageClick;
                textView.Text = otherCell.Text;
                // The gravity is recomputed after every layout pass, because the line count is
                // known only once the text has been measured.
                textView.LayoutChange += OnTextViewLayoutChange;
                CreateOtherCellCommon(relativeLayout, otherCell);
                return relativeLayout;
            }

            throw new ArgumentException("Ohter text cell not match");
        }

        /// <summary>
        /// 创建我的音频消息视图.
        /// </summary>
        /// <returns> View.</returns>
        /// <param name="cell">MyAudioMessageViewCell.</param>
        /// <param name="inflater">Inflater.</param>
        private global::Android.Views.View CreateMyAudioView(Cell cell, LayoutInflater inflater)
        {
            if (cell is MyAudioMessageViewCell myCell)
            {
                var relativeLayout = (RelativeLayout)inflater.Inflate(Resource.Layout.my_audio_message_cell, null, false);
                var content = relativeLayout.FindViewById(Resource.Id.content);
                content.Click += OnMessageClick;
                var size = relativeLayout.FindViewById(Resource.Id.wavLength);
                size.LayoutParameters.Width = AudioCellHelper.GetWidth(myCell.DurationInSeconds);
                // The id sendSoudIndicator marks the sent-audio animation view.
                // AudioPlayer.Instance.Start receives this view along with the audio path.
                var animationView = relativeLayout.FindViewById(Resource.Id.sendSoudIndicator);
                if (cell.BindingContext is MyAudioMessageViewModel vm)
                {
                    // Same as the received-audio path: one Play subscription while the view is
                    // on screen.
                    void OnPlay(object sender, string audioPath) { AudioPlayer.Instance.Start(audioPath, animationView); }
                    animationView.ViewAttachedToWindow += (s, e) => { vm.Play += OnPlay; };
                    animationView.ViewDetachedFromWindow += (s, e) => { vm.Play -= OnPlay; };
                }

                // Sent audio has no downloaded or played indicators. Those exist only on received
                // audio cells, where OnCellPropertyChanged maintains them.
                relativeLayout.FindViewById<TextView>(Resource.Id.secondLabel).Text = string.Format("{0}", myCell.DurationInSeconds);
                SetMyMessageCommon(relativeLayout, myCell);
                return relativeLayout;
            }

            throw new ArgumentException("My audio cell not match");
        }

        /// <summary>
        /// 创建我的文本视图.
        /// </summary>
        /// <returns> View.</returns>
        /// <param name="cell"> MyTextMessageViewCell.</param>
        /// <param name="inflater">Inflater.</param>
        private global::Android.Views.View CreateMyTextView(Cell cell, LayoutInflater inflater)
        {
            if (cell is MyTextMessageViewCell myCell)
            {
                var relativeLayout = (RelativeLayout)inflater.Inflate(Resource.Layout.my_text_message_cell, null, false);
                var textView = relativeLayout.FindViewById<TextView>(Resource.Id.messageTextView);
                textView.Click += OnMessageClick;
                textView.Text = myCell.Text;
                textView.LayoutChange += OnTextViewLayoutChange;
                SetMyMessageCommon(relativeLayout, myCell);
                return relativeLayout;
            }

            throw new ArgumentException("My text cell not match");
        }

        /// <summary>
        /// Raises the cell property changed event.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Changed args.</param>
        protected override void OnCellPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only the view most recently produced by GetCellCore is updated. When it is null, no
            // native view changes, but the base handler still runs.
            if (_cellTemplate != null)
            {
                switch (e.PropertyName)
                {
                    // A null StatusImage leaves the previous status bitmap in place.
                    case nameof(MyMessageBaseViewCell.StatusImage):
                        var myCell = Cell as MyMessageBaseViewCell;
                        var imageSource = myCell?.StatusImage;
                        if (imageSource != null)
                        {
                            var compatibleImage = ImageSourceToBitmapHelper.GetImage(myCell.StatusImage);
                            var imageView = _cellTemplate.FindViewById<ImageView>(Resource.Id.sendStatusView);
                            imageView?.SetImageBitmap(compatibleImage);
                        }

                        break;
                    // The cell is re-tested against each case's expected type, because the
                    // property name alone does not guarantee the cell type. Cells whose type does
                    // not match are left untouched.
                    case nameof(UserMessageBaseViewCell.MessageTime):
                        if (Cell is UserMessageBaseViewCell scendCell)
                        {
                            var timeView = _cellTemplate?.FindViewById<TextView>(Resource.Id.messageTimeView);
                            if (timeView != null)
                            {
                                // The "G" format is the culture's general date and long time
                                // pattern. That differs from the fixed "yyyy.MM.dd HH:mm:ss" used
                                // when the view is first built, so the time text can change format
                                // after an update.
                                timeView.Text = scendCell.MessageTime.ToLocalTime().ToString("G");
                            }
                        }

                        break;
                    case nameof(OtherImageMessageViewCell.PreviewImage):
                        if (Cell is OtherImageMessageViewCell cell)
                        {
                            // This case uses return rather than break, so
                            // base.OnCellPropertyChanged is not called for this change.
                            if (cell.PreviewImage == null)
                                return;
                            var imageView = _cellTemplate?.FindViewById<ImageView>(Resource.Id.messageImageView);
                            if (imageView != null)
                            {
                                // The new preview is decoded again from its stream source, and the
                                // frame is resized to the new bitmap.
                                var image = GetImage(cell.PreviewImage);
                                imageView.SetImageBitmap(image);
                                ScaleImageView(image, imageView);
                            }
                        }

                        break;
                    // The same visibility rules as in CreateOtherAudioView apply: the dot shows
                    // while HasDownloaded is false and hides once it is true.
                    case nameof(OtherAudioMessageViewCell.HasDownloaded):
                        if (Cell is OtherAudioMessageViewCell received)
                        {
                            var unRead = _cellTemplate?.FindViewById<ImageView>(Resource.Id.sendStatusView);
                            if (unRead != null)
                            {
                                unRead.Visibility = received.HasDownloaded ? ViewStates.Invisible : ViewStates.Visible;
                            }
                        }

                        break;
                    case nameof(OtherAudioMessageViewCell.HasPlayed):
                        if (Cell is OtherAudioMessageViewCell played)
                        {
                            var hasRead = _cellTemplate?.FindViewById<ImageView>(Resource.Id.hasReadIndicator);
                            if (hasRead != null)
                            {
                                // The played dot hides once HasPlayed becomes true, for example
                                // after the audio has been played.
                                hasRead.Visibility = played.HasPlayed ? ViewStates.Invisible : ViewStates.Visible;
                            }
                        }

                        break;
                }
            }

            // The base renderer runs after the native edits for every property, except the early
            // return in the PreviewImage case.
            base.OnCellPropertyChanged(sender, e);
        }

        /// <summary>
        /// Gets the cell core.
        /// </summary>
        /// <returns> Cell template.</returns>
        /// <param name="item">The cell.</param>
        /// <param name="convertView"> Convert view.</param>
        /// <param name="parent">Parent.</param>
        /// <param name="context">Context.</param>
        protected override global::Android.Views.View GetCellCore(Cell item, global::Android.Views.View convertView, ViewGroup parent, Context context)
        {
            // The inflater is taken from Forms.Context rather than from the context parameter
            // passed in.
            var mInflater = (LayoutInflater)Forms.Context.GetSystemService(Context.LayoutInflaterService);
            var cellType = item.GetType();
            // convertView is not used, so every call inflates a fresh view and replaces
            // _cellTemplate.
            if (_cellTemplateCreator.ContainsKey(cellType))
            {
                _cellTemplate = _cellTemplateCreator[cellType](item, mInflater);
            }

            // When no creator matches, the previous _cellTemplate is returned if one exists;
            // otherwise an empty LinearLayout is created and stored. For example, an unknown cell
            // type on the first call gets an empty LinearLayout. The same type after a text cell
            // was built gets that text view back.
            return _cellTemplate ?? (_cellTemplate = new LinearLayout(context));
        }

        /// <summary>
        /// On TextView Layout Change.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="eventArgs">Event args.</param>
        private void OnTextViewLayoutChange(object sender, global::Android.Views.View.LayoutChangeEventArgs eventArgs)
        {
            // This handler is attached only to message TextViews, so the cast holds.
            var textView = (TextView)sender;
            var count = textView.Layout.LineCount;
            // Single-line text is centered and wrapped text is left-aligned. For example,
            // LineCount 1 gives Center and LineCount 3 gives Left.
            textView.Gravity = count > 1 ? GravityFlags.Left : GravityFlags.Center;
        }

        /// <summary>
        /// On Message Click.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="eventArgs">Event Args.</param>
        private void OnMessageClick(object sender, EventArgs eventArgs)
        {
            // The command comes from the renderer's current Cell, not from sender. It runs only
            // for cells derived from UserMessageBaseViewCell that have a TouchCommand set.
            var cell = Cell as UserMessageBaseViewCell;
            cell?.TouchCommand?.Execute(null);
        }

        /// <summary>
        /// Gets the local time.
        /// </summary>
        /// <returns> The local time.</returns>
        /// <param name="cell">Cell.</param>
        private string GetLocalMessageTime(UserMessageBaseViewCell cell)
        {
            // The time is converted to local time and written with a four-digit year, dot
            // separators and a 24-hour clock. The digits are fixed-width, unlike the
            // culture-dependent "G" used on later updates.
            return cell.MessageTime.ToLocalTime().ToString("yyyy.MM.dd HH:mm:ss");
        }

        /// <summary>
        /// Gets the user avatar.
        /// </summary>
        /// <returns> The user avatar.</returns>
        /// <param name="cell">Cell.</param>
        private Bitmap GetUserAvatar(UserMessageBaseViewCell cell)
        {
            // ImageSourceToBitmapHelper converts the cell's UserAvatar source to a Bitmap for
            // SetImageBitmap.
            return ImageSourceToBitmapHelper.GetImage(cell.UserAvatar);
        }

        /// <summary>
        /// Gets the image.
        /// </summary>
        /// <param name="imageSource">Image source.</param>
        /// <returns>Image.</returns>
        private Bitmap GetImage(ImageSource imageSource)
        {
            // Only StreamImageSource is decoded; any other source type returns null. The stream
            // delegate is invoked with a default cancellation token, and .Result blocks the
            // calling thread until the stream is available.
            Bitmap image = null;
            if (imageSource is StreamImageSource stream)
            {
                image = BitmapFactory.DecodeStream(stream.Stream.Invoke(default(System.Threading.CancellationToken)).Result);
            }

            return image;
        }

        /// <summary>
        /// Creates other cell common view.
        /// </summary>
        /// <param name="relativeLayout">Relative layout.</param>
        /// <param name="otherCell">Other cell.</param>
        private void CreateOtherCellCommon(RelativeLayout relativeLayout, UserMessageBaseViewCell otherCell)
        {
            // Other-user cells show the sender's name, while own-message cells do not. These ids
            // must exist in every other-user layout.
            relativeLayout.FindViewById<TextView>(Resource.Id.userNameView).Text = otherCell.UserName;
            relativeLayout.FindViewById<ImageView>(Resource.Id.myAvatarView).SetImageBitmap(GetUserAvatar(otherCell));
            relativeLayout.FindViewById<TextView>(Resource.Id.messageTimeView).Text = GetLocalMessageTime(otherCell);
        }

        /// <summary>
        /// isSetNoSpeaking is the bool confirmed in the popup menu. The target user is the current
        /// Cell's UserId, which is null when its BindingContext is not a UserMessageBaseViewModel.
        /// The change is made only when the nearest PrimaryContentPage is bound to a
        /// CourseLivePageViewModel, through its SetSignalNoSpeaking method.
        /// </summary>
        private void OnSetOrCancelNoSpeaking(object sender, bool isSetNoSpeaking)
        {
            if (Cell is UserMessageBaseViewCell userCell)
            {
                string id = (userCell.BindingContext as UserMessageBaseViewModel)?.UserId;
                PrimaryContentPage page = userCell.FindParentElement<PrimaryContentPage>();
                if (page.BindingContext is CourseLivePageViewModel vm)
                {
                    vm.SetSignalNoSpeaking(id, isSetNoSpeaking);
                }
            }
        }
    }
}
