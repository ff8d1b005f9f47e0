/*
 * Exposes a single Parse call that always delegates to NewtonSoftJsonParse, so content must follow
 * that parser's JSON layout.
 */
using System.Collections.Generic;
using Alsaren.IUS.Common.Setting.Shared.ConfigModel.Serializable.Interface;

namespace Alsaren.IUS.Common.Setting.Shared.ConfigHelper
{
    public class ParameterParse
    {
        private readonly IParameterParse _parse;

        public ParameterParse()
        {
            _parse = new NewtonSoftJsonParse();
        }

        public IEnumerable<ISerializableParameterSection> Parse(string content)
        {
            return _parse.Parse(content);
        }
    }
}
