/*
 * Contract for tracking pages, categorized events, fatal or non-fatal exceptions, and values for
 * numbered custom dimensions.
 */
namespace vCloud.Utils.Dependencies
{
	public interface IGAService
	{
		void Track_App_Page(string PageNameToTrack);
		void Track_App_Event(string GAEventCategory,string EventToTrack);
        void Track_App_Exception(string ExceptionMessageToTrack, bool isFatalException);
		void Track_App_Dimension(uint dimension, string value);
	}
}
