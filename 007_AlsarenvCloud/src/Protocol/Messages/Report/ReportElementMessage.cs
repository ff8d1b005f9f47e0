/*
 * Models one report element as a label tag (id and name) plus a value whose concrete type varies.
 * When built from a Message, the constructor first reads the element tag. It then probes the value
 * subtype tags in a fixed order and converts the first one present into ElementValue. Convert only
 * builds an instance when the message's tag id equals ReportElement, and otherwise returns null
 * instead of throwing like the other converters here.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Report
{
    [MessageClass(ReportTagId.ReportElement)]
    public class ReportElementMessage : DictionaryMessage
    {
        /// <summary>
        ///     报告元素标签
        /// </summary>
        [MessageMember(ReportTagId.ReportElementTag)]
        public ReportElementTagMessage ElementTag { get; set; }

        /// <summary>
        ///     报告元素值
        /// </summary>
        [MessageMember(ReportTagId.ReportBaseElementValueMessage)]
        public ReportBaseElementValueMessage ElementValue { get; set; }

        /// <summary>
        /// 必须实现一个无参数的构造函数。
        /// </summary>
        public ReportElementMessage()
        {
        }

        /// <summary>
        ///     使用Message构造一个强类型的ReportElementMessage，
        ///     调用该构造函数前需检查message.Tag是否为250096
        /// </summary>
        /// <param name="message"></param>
        public ReportElementMessage(Message message)
            : base(message)
        {
            // Tags are looked up as registered MessageTag objects from the enum's integer value,
            // and the same variable is reused for every probe below.
            MessageTag messageTagFlag = MessageTag.GetRegisteredTag((int)ReportTagId.ReportElementTag);
            // When the element tag is absent, ElementTag is not assigned here, but the value
            // probes still run.
            if (HasTag(messageTagFlag))
                ElementTag = ReportElementTagMessage.Convert(GetMessage(messageTagFlag));
            // Value subtypes are tried in this order: text, date-time, buffer image, file, float,
            // integer, image list, string list. The first tag present wins; for example, a message
            // with both a float and an integer value yields a ReportFloatElementValueMessage and
            // the integer is ignored.
            messageTagFlag = MessageTag.GetRegisteredTag((int)ReportTagId.ReporTextElementValueMessage);
            if (HasTag(messageTagFlag))
                this.ElementValue = ReportTextElementValueMessage.Convert(GetMessage(messageTagFlag));
            else
            {
                // Reached only when no text value tag is present.
                messageTagFlag = MessageTag.GetRegisteredTag((int)ReportTagId.ReportDateTimeElementValueMessage);
                if (HasTag(messageTagFlag))
                    this.ElementValue = ReportDateTimeElementValueMessage.Convert(GetMessage(messageTagFlag));
                else
                {
                    messageTagFlag = MessageTag.GetRegisteredTag((int)ReportTagId.ReportBufferImageElementValueMessage);
                    if (HasTag(messageTagFlag))
                        this.ElementValue = ReportBufferImageElementValueMessage.Convert(GetMessage(messageTagFlag));
                    else
                    {
                        messageTagFlag = MessageTag.GetRegisteredTag((int)ReportTagId.ReportFileElementValueMessage);
                        if (HasTag(messageTagFlag))
                            this.ElementValue = ReportFileElementValueMessage.Convert(GetMessage(messageTagFlag));
                        else
                        {
                            messageTagFlag = MessageTag.GetRegisteredTag((int)ReportTagId.ReportFloatElementValueMessage);
                            if (HasTag(messageTagFlag))
                                this.ElementValue = ReportFloatElementValueMessage.Convert(GetMessage(messageTagFlag));
                            else
                            {
                                messageTagFlag = MessageTag.GetRegisteredTag((int)ReportTagId.ReportIntegerElementValueMessage);
                                if (HasTag(messageTagFlag))
                                    this.ElementValue =
                                        ReportIntegerElementValueMessage.Convert(GetMessage(messageTagFlag));
                                else
                                {
                                    messageTagFlag = MessageTag.GetRegisteredTag((int)ReportTagId.ReportImageListElementValueMessage);
                                    if (HasTag(messageTagFlag))
                                        this.ElementValue =
                                            ReportImageListElementValueMessage.Convert(GetMessage(messageTagFlag));
                                    else
                                    {
                                        // This is the last probe; if none of the eight tags is
                                        // present, this constructor assigns no ElementValue.
                                        messageTagFlag = MessageTag.GetRegisteredTag((int)ReportTagId.ReportStringListElementValueMessage);
                                        if (HasTag(messageTagFlag))
                                            this.ElementValue =
                                                ReportStringListElementValueMessage.Convert(GetMessage(messageTagFlag));
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Checks the tag id before constructing, so the message constructor is only reached for
        /// ReportElement messages.
        /// </summary>
        public static ReportElementMessage Convert(Message message)
        {
            if (message.Tag.Id == (int)ReportTagId.ReportElement)
                return new ReportElementMessage(message);
            // A message that does not match yields null rather than an exception, so callers must
            // test the result.
            return null;
        }
    }
}
