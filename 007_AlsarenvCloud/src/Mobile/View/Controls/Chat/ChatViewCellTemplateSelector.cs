/*
 * Chooses the Xamarin.Forms cell template for each chat message view model by the model's exact
 * runtime type. The constructor builds a table from view model types to lambdas that read the
 * template properties. OnSelectTemplate looks up the item's type in that table and calls the
 * lambda. Several model types share one template, and an unmatched type or an unset template
 * raises an exception.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels.Messages;
using Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels.Messages.My;
using Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels.Messages.Other;

namespace Alsaren.vCloud.Mobile.View.Controls.Chat
{
    internal class ChatViewCellTemplateSelector : DataTemplateSelector
    {
        /// <summary>
        /// Keys are exact runtime types. A subclass of a listed view model does not match unless it
        /// is listed itself.
        /// </summary>
        private readonly Dictionary<Type, Func<DataTemplate>> _dataTemplateDic;

        public DataTemplate SystemMessageTemplate { get; set; }
        public DataTemplate MyTextMessageTemplate { get; set; }
        public DataTemplate MyImageMessageTemplate { get; set; }
        public DataTemplate MyVideoMessageTemplate { get; set; }
        public DataTemplate OtherTextMessageTemplate { get; set; }
        public DataTemplate OtherImageMessageTemplate { get; set; }
        public DataTemplate OtherVideoMessageTemplate { get; set; }
        public DataTemplate MyAudioMessageTemplate { get; set; }
        public DataTemplate OtherAudioMessageTemplate { get; set; }
        public DataTemplate MyLiveMessageTemplate { get; set; }
        public DataTemplate OtherLiveMessageTemplate { get; set; }
        public DataTemplate MyRecordMessageTemplate { get; set; }
        public DataTemplate OtherRecordMessageTemplate { get; set; }
        public DataTemplate MyLiveTalkingMessageTemplate { get; set; }
        public DataTemplate OtherLiveTalkingMessageTemplate { get; set; }
        public DataTemplate MyEmoticonMessageTemplate { get; set; }
        public DataTemplate OtherEmoticonMessageTemplate { get; set; }

        public ChatViewCellTemplateSelector()
        {
            // Each entry stores a lambda rather than the template value because the properties are
            // assigned after the constructor runs, for example by an object initializer or XAML.
            // Stored values would all still be null here. Self audio, image and video reuse the My
            // templates. The RTC live-talking models share the live-talking templates. Training
            // text and emoticon models map onto the text and emoticon templates.
            _dataTemplateDic = new Dictionary<Type, Func<DataTemplate>>
            {
                {typeof (SystemMessageViewModel), () => SystemMessageTemplate},
                {typeof (MyTextMessageViewModel), () => MyTextMessageTemplate},
                {typeof (OtherTextMessageViewModel), () => OtherTextMessageTemplate},
                {typeof (MyImageMessageViewModel), () => MyImageMessageTemplate},
                {typeof (OtherImageMessageViewModel), () => OtherImageMessageTemplate},
                {typeof (MyVideoMessageViewModel), () => MyVideoMessageTemplate},
                {typeof (OtherVideoMessageViewModel), () => OtherVideoMessageTemplate},
                {typeof (MyAudioMessageViewModel), () => MyAudioMessageTemplate},
                {typeof (OtherAudioMessageViewModel), () => OtherAudioMessageTemplate},
                {typeof (MyLiveMessageViewModel), () => MyLiveMessageTemplate},
                {typeof (OtherLiveMessageViewModel), () => OtherLiveMessageTemplate},
                {typeof (MyExamRecordMessageViewModel), () => MyRecordMessageTemplate},
                {typeof (OtherExamRecordMessageViewModel), () => OtherRecordMessageTemplate},

                {typeof (SelfAudioMessageViewModel), () => MyAudioMessageTemplate},
                {typeof (SelfImageMessageViewModel), () => MyImageMessageTemplate},
                {typeof (SelfVideoMessageViewModel), () => MyVideoMessageTemplate},

                {typeof (MyLiveTalkingMessageViewModel), () => MyLiveTalkingMessageTemplate},
                {typeof (OtherLiveTalkingMessageViewModel), () => OtherLiveTalkingMessageTemplate},

                {typeof (MyRTCLiveTalkingMessageViewModel), () => MyLiveTalkingMessageTemplate},
                {typeof (OtherRTCLiveTalkingMessageViewModel), () => OtherLiveTalkingMessageTemplate},

                {typeof (MyTrainingTextMessageViewModel), () => MyTextMessageTemplate},
                {typeof (OtherTrainingTextMessageViewModel), () => OtherTextMessageTemplate},
                {typeof (MyTrainingEmoticonMessageViewModel), () => MyEmoticonMessageTemplate},
                {typeof (OtherTrainingEmoticonMessageViewModel), () => OtherEmoticonMessageTemplate},
            };
        }

        /// <summary>
        /// Called per list item. A null item fails at GetType with a NullReferenceException before
        /// any lookup.
        /// </summary>
        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            Type type = item.GetType();
            // Both checks are needed so that an unknown type and a known type whose template
            // property was never set fail the same way. Neither case returns null to the list. The
            // lambda is called twice here and in the return, reading the property each time.
            if (_dataTemplateDic.ContainsKey(type) && _dataTemplateDic[type]() != null)
            {
                return _dataTemplateDic[type]();
            }
            else
            {
                // Any message type added to the view models needs a table entry and a set
                // template, or rendering that cell throws here.
                throw new ArgumentException("message view model have no match template");
            }
        }
    }
}
