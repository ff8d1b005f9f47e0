namespace Alsaren.IUS.Common.Setting.ConfigHelper
{
    using System.Collections.Generic;
    using Alsaren.IUS.Common.Setting.ConfigModel.Serializable.Interface;

    /// <summary>
    /// Public entry point that parses configuration text into sections. It passes the text to a
    /// NewtonSoftJsonParse created in the constructor.
    /// </summary>
    public class ParameterParse
    {
        private readonly IParameterParse _parse;

        public ParameterParse()
        {
            this._parse = new NewtonSoftJsonParse();
        }

        public IEnumerable<ISerializableParameterSection> Parse(string content)
        {
            return this._parse.Parse(content);
        }
    }
}
