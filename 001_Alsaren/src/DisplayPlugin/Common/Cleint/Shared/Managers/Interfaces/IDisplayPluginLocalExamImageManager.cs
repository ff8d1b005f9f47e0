/*
 * Contract for storing one exam image locally.
 */
using DisplayPlugin.Common.Cleint.Shared.Managers.Interfaces.Data;

namespace DisplayPlugin.Common.Cleint.Shared.Managers.Interfaces
{
	public interface IDisplayPluginLocalExamImageManager
	{
		void Store(IDisplayPluginExamImage localExamImage);
	}
}
