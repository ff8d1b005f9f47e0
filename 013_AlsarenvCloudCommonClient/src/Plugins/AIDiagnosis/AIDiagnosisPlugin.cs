/*
 * Declares a client plugin whose constructor only passes the AIDiagnosis plugin type to its base
 * and sets nothing else.
 */
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Managers;

namespace Alsaren.vCloud.Common.Client.Plugins.AIDiagnosis
{
    public class AIDiagnosisPlugin : ClientPlugin
    {
        #region Public Constructors

        public AIDiagnosisPlugin() : base(PluginType.AIDiagnosis)
        {

        }
        #endregion Public Constructors
    }
}
