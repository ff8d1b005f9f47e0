/*
 * Data-contract record for one translated text: ConfigLoader turns Key and Content into a config
 * item, while State travels along unused there.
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
