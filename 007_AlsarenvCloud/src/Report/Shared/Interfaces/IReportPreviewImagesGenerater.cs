/*
 * Produces a sequence of ImageInfo preview images from a report's ReportInfo.
 */
using System.Collections.Generic;
using Alsaren.vCloud.Report.Shared.Models;
namespace Alsaren.vCloud.Report.Shared.Interfaces
{
	public interface IReportPreviewImagesGenerater
	{
		IEnumerable<ImageInfo> GenerateReportPreviewImages(ReportInfo reportInfo);
	}
}
