/*
 * Three ways to turn a settings string into a list of ISerializableParameterSection through
 * ParameterParse. They differ in how they prepare the text and in what they do on failure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Alsaren.IUS.Common.Setting.ConfigHelper;
using Alsaren.IUS.Common.Setting.ConfigModel.Serializable.Interface;

namespace Alsaren.vCloud.Common.Client.Common.Utilities
{
    public class SerializableParameterStruct
    {
        public static List<ISerializableParameterSection> AnalysisUserSettingInfo(string content)
        {
            try
            {
                // Only content lacking "VersionNumber" is rewritten; content that has it is parsed
                // unchanged.
                if (!content.Contains("VersionNumber"))//以此来区分新老版本
                {
                    content = content.Replace(@"\", @"\\");//替换单个\为两个\\
                }
                
                var list = new ParameterParse().Parse(content);
                return list.ToList();
            }
            catch (Exception e)
            {
                // Any failure, including null content, gives an empty list instead of an
                // exception.
                return new List<ISerializableParameterSection>();
            }
        }
        
        public static List<ISerializableParameterSection> AnalysisUserCommonSettingInfo(string content)
        {
            try
            {
                // The text is tried unchanged first, whatever it contains.
                var list = new ParameterParse().Parse(content);
                return list.ToList();
            }
            catch (Exception e)
            {
                // Only a JsonReaderException triggers a retry with backslashes doubled, and if
                // that retry throws, its exception leaves the method. Every other failure gives an
                // empty list.
                if(e is Newtonsoft.Json.JsonReaderException)
                {
                    var newContent = content.Replace(@"\", @"\\");//替换单个\为两个\\
                    var list = new ParameterParse().Parse(newContent);
                    
                    return list.ToList();
                }
                
                return new List<ISerializableParameterSection>();
            }
        }
        
        public static List<ISerializableParameterSection> AnalysisSettingInfo(string content)
        {
            // No handling here: any parse exception reaches the caller.
            var list = new ParameterParse().Parse(content);
            return list.ToList();
        }
    }
}
