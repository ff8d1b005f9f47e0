/*
 * Read-only display plugin settings: cine autoplay, interval and play mode, video splitting,
 * language, image quality and logger path.
 */
using DisplayPlugin.Common.Cleint.Shared.Managers.Interfaces.Data;

namespace DisplayPlugin.Common.Cleint.Shared.Managers.Interfaces
{
	public interface IDisplayPluginSetting
	{
		bool AutoPlayCine { get; }
		bool AutoDivideVideo { get; }
		int CineInterval { get; }
		VidCinePlayMode CinePlayMode { get; }
		string Language { get; }
		VidImageQuality ImageQuelity { get; }
		string LoggerPath { get; }
	}
}
