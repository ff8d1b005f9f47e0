/*
 * Models a date or time input element built on a text element, with a display format and flags for
 * read-only, live time and showing. GetDefaultValue chooses between the current time and no value.
 * Clone and UpdateElementProperty copy the same four settings and then let the text base handle
 * the rest.
 */
using System;
using System.Runtime.Serialization;
using Alsaren.vCloud.Report.Shared.Interfaces;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace Alsaren.vCloud.Report.Shared.Models
{
	[Serializable, JsonObject, DataContract(IsReference = true, Namespace = "")]
    public class DateTimeElement : TextElement, IDateTimeElement, IInputElement
    {
        private bool _isReadOnly;
        private string _dateTimeFormat;
        private bool _isRealTime;
        private bool _showEnabled;

        #region public property
        [DataMember]
        public bool IsReadOnly { get; set; }

        [DataMember]
        public string DateTimeFormat { get; set; }

        [DataMember]
        public bool IsRealTime { get; set; }

        [DataMember]
        public bool ShowEnabled { get; set; }
        #endregion

        #region constructor
        public DateTimeElement(IElement parent) : base(parent)
        {
            ElementType = ElementType.DateTime;
            // By default the format shows a four-digit year, a two-digit month and a two-digit
            // day, separated by hyphens.
            DateTimeFormat = "yyyy-MM-dd";
            ShowEnabled = true;
        }
        #endregion

        #region public method
        
        public IElementValue GetDefaultValue()
        {
            // If IsRealTime is set, the default is the local time at the moment of the call;
            // otherwise it is a null DateTime?, so the field starts empty.
            if (IsRealTime)
            {
                return new DateTimeElementValue(DateTime.Now);
            }

            return new DateTimeElementValue(default(DateTime?));
        }

        public override IElement Clone()
        {
            // The clone has no parent; the text properties are set up first, and then the four
            // date settings are copied.
            var element = new DateTimeElement(null);
            InitializeCloneTextElement(element);
            element.IsReadOnly = this.IsReadOnly;
            element.DateTimeFormat = this.DateTimeFormat;
            element.IsRealTime = this.IsRealTime;
            element.ShowEnabled = this.ShowEnabled;
            return element;
        }

        public override void UpdateElementProperty(IElement element)
        {
            // Arguments of any other type are ignored. For a DateTimeElement, the own settings are
            // copied before the text base applies its properties.
            if (element is DateTimeElement newDateTimeElement)
            {
                IsReadOnly = newDateTimeElement.IsReadOnly;
                DateTimeFormat = newDateTimeElement.DateTimeFormat;
                IsRealTime = newDateTimeElement.IsRealTime;
                ShowEnabled = newDateTimeElement.ShowEnabled;
                base.UpdateElementProperty(newDateTimeElement);
            }
        }
        #endregion
    }
}
