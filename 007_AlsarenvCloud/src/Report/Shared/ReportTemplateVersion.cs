/*
 * Builds the report template version string from the constant template version, an underscore, and
 * the dotted version of the executing assembly.
 */
using System.Reflection;

namespace Alsaren.vCloud.Report.Shared
{
	public class ReportTemplateVersion
	{
		// 最新版本
		private const string LatestReportTemplateVersion = "1.1";

		public static string GetReportTemplateVersion()
		{
			var assemblyVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();
			// For example, the result is "1.1_" followed by the assembly's four-part version text.
			return LatestReportTemplateVersion + "_" + assemblyVersion;
		}
	}
}
