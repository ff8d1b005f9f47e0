/*
 * Root of the report element interfaces: a single settable string Id.
 */
namespace Alsaren.vCloud.Report.Shared.Interfaces
{
	public interface IReportElement
	{
		string Id { get; set; }
	}
}
