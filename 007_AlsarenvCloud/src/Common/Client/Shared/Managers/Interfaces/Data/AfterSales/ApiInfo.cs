/*
 * Models a tree of API entries, each with child entries, a path built from its parent's
 * description and an optional map of named values. The map travels by two routes. XML
 * serialization skips ValuesMap and carries the semicolon-separated ValuesMapString, so
 * ChangeValuesMapStringToValuesMap must run after XML loading to rebuild the dictionary.
 * ISerializable formatting writes ValuesMap itself in GetObjectData, reads it back in the
 * protected constructor, and leaves ValuesMapString out.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales
{
    [Serializable]
    public class ApiInfo : ISerializable
    {
        public bool CanExecute { get; set; }

        public List<ApiInfo> Children { get; set; }

        public string Description { get; set; }

        public string DisplayValue { get; set; }

        public string ParentDescription { get; set; }

        [XmlIgnore]
        public Dictionary<string, object> ValuesMap { get; set; }

        public string ValuesMapString { get; set; }

        /// <summary>
        /// Parses "a:1;b;c:2" into {a=1, b=null, c=2}. A segment with exactly two colon-separated
        /// parts becomes a key with an int value, and any other shape keeps only its first part as
        /// a key with a null value, so "a:1:2" gives a=null. A non-integer value makes int.Parse
        /// throw, and a repeated key makes Add throw.
        /// </summary>
        public void ChangeValuesMapStringToValuesMap()
        {
            if (string.IsNullOrEmpty(ValuesMapString))
            {
                ValuesMap = null;
            }
            else
            {
                Dictionary<string, object> dictionary = new Dictionary<string, object>();
                string[] segments = ValuesMapString.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string segment in segments)
                {
                    string[] parts = segment.Split(new[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
                    if (parts.Length == 2)
                    {
                        dictionary.Add(parts[0], int.Parse(parts[1]));
                    }
                    else
                    {
                        dictionary.Add(parts[0], null);
                    }
                }

                ValuesMap = dictionary;
            }
        }

        /// <summary>
        /// Joins the two with a backslash, so parent "Root" and description "Leaf" give Root\Leaf;
        /// with no parent, the description alone is returned.
        /// </summary>
        public string GetPath()
        {
            return string.IsNullOrEmpty(ParentDescription) ? Description : ParentDescription + "\\" + Description;
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("CanExecute", CanExecute);
            info.AddValue("Children", Children);
            info.AddValue("Description", Description);
            info.AddValue("DisplayValue", DisplayValue);
            info.AddValue("ParentDescription", ParentDescription);
            info.AddValue("ValuesMap", ValuesMap);
        }

        /// <summary>
        /// Splits Description on colons. "Group:Key" gives ("Group", "Key"), text without a colon
        /// gives (empty, whole text), and "a:b:c" gives ("a", "b"), dropping the rest.
        /// </summary>
        public Tuple<string, string> GetDescriptionAndKey()
        {
            if (string.IsNullOrEmpty(Description))
            {
                return new Tuple<string, string>(string.Empty, string.Empty);
            }

            string[] decription = Description.Split(':');
            if (decription.Length == 1)
            {
                return new Tuple<string, string>(string.Empty, Description);
            }

            return new Tuple<string, string>(decription[0], decription[1]);
        }

        public ApiInfo()
        {
        }

        protected ApiInfo(SerializationInfo info, StreamingContext context)
        {
            CanExecute = info.GetBoolean("CanExecute");
            Children = (List<ApiInfo>)info.GetValue("Children", typeof(List<ApiInfo>));
            Description = info.GetString("Description");
            DisplayValue = info.GetString("DisplayValue");
            ParentDescription = info.GetString("ParentDescription");
            ValuesMap = (Dictionary<string, object>)info.GetValue("ValuesMap", typeof(Dictionary<string, object>));
        }
	}
}
