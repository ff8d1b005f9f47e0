/*
 * Decrypts, in place, every string carried anywhere inside a message tree. Decrypt hands the
 * message's root element to the single-argument ForeachElement, which recurses into dictionary and
 * list elements and replaces each string element's value with the result of DesBuilder.Decrypt.
 * Non-string leaf elements are left untouched, and no new message is built: the caller's message
 * is changed directly.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Utilities;

namespace Alsaren.IUS.Common.Transfer
{
    public static class MessageExctension
    {
        /// <summary>
        /// Walks only the dictionary argument, decrypting its string children and recursing into
        /// nested dictionaries and lists. Any exception is caught and written to the console, and
        /// the dictionary is returned as it stands, possibly only partly decrypted.
        /// </summary>
        private static DictionaryElement ForeachElement(DictionaryElement dictionaryElement, ListElement listElement)
        {
            try
            {
                Dictionary<MessageTag, Message> dicMsg = dictionaryElement?.Value;

                var values = dicMsg.Values;

                foreach (Message msg in dicMsg.Values)
                {
                    MessageTag key = msg.Tag;
                    IElement value = msg.Element;
                    if (value.TransferType == TransferType.String)
                    {
                        StringElement sElement = (StringElement)value;
                        String str = sElement.Value;
                        str = DesBuilder.Decrypt(str);
                        sElement.Value = str;
                    }
                    else if (msg.Element is DictionaryElement)
                    {
                        ForeachElement((DictionaryElement)msg.Element, null);
                    }
                    else if (msg.Element is ListElement)
                    {
                        ForeachElement(null, (ListElement)msg.Element);
                    }
                }

                return dictionaryElement;
            }
            catch (Exception e)
            {
                Console.WriteLine("Error:" + e.ToString());
                return dictionaryElement;
            }

        }


        public static void Decrypt(this Message message)
        {
            ForeachElement(message.Element);
        }

        /// <summary>
        /// Dispatch is by element kind: containers are checked first, so only leaves reach the
        /// TransferType test. Exceptions from DesBuilder.Decrypt are not caught here and reach the
        /// caller of Decrypt.
        /// </summary>
        private static void ForeachElement(IElement element)
        {
            if (element is DictionaryElement)
            {
                DictionaryElement dicElement = (DictionaryElement)element;
                foreach (Message msg in dicElement.Value.Values)
                {
                    ForeachElement(msg.Element);
                }
            }
            else if (element is ListElement)
            {
                ListElement listElement = (ListElement)element;
                foreach (var msg in listElement.Value)
                {
                    ForeachElement(msg.Element);
                }
            }
            else if (element.TransferType == TransferType.String)
            {
                StringElement sElement = (StringElement)element;
                string str = sElement.Value;
                str = DesBuilder.Decrypt(str);
                sElement.Value = str;
            }
        }
    }
}
