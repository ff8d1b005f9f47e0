/*
 * Data-contract record for one localized text entry. It holds the lookup key, the content, and
 * whether the entry is translated, all set through the constructor.
 */
using System.Runtime.Serialization;


namespace Alsaren.IUS.Common.Configuration
{
    [DataContract]
    public class LanguageItem
    {
        [DataMember]
        public string Key { get; set; }
        [DataMember]
        public string Content { get; set; }
        [DataMember]
        public TranslateState State { get; set; }

        public LanguageItem(string key, string content, TranslateState translate)
        {
            Key = key;
            Content = content;
            State = translate;
        }
    }
}
