/*
 * Keeps the user name, password and session ID in the Xamarin.Forms Application.Current.Properties
 * dictionary. Changes are persisted with SavePropertiesAsync, which is started without being
 * awaited.
 */
using Xamarin.Forms;
using vCloud.Utils.Dependencies;
using vCloud.Utils;

namespace vCloud.Droid.Dependencies
{
	public class CredentialsService : ICredentialsService
	{
		public string UserName {
			// The indexer throws if the key was never saved, and a stored value that is not a
			// string reads as null.
			get { return Application.Current.Properties["UserName"] as string; }
		}

		public string Password {
			get { return Application.Current.Properties["Password"] as string; }
		}

		public string SessionID {
			get { return Application.Current.Properties["SessionID"] as string; }
		}
		public void SaveCredentials(string userName, string password, string SID)
		{
			Application.Current.Properties ["UserName"] = userName;
			Application.Current.Properties ["Password"] = password;
			Application.Current.Properties ["SessionID"] = SID;
			Application.Current.SavePropertiesAsync ();
		}

		/// <summary>
		/// Only Password and SessionID are blanked. UserName stays, so it can still be read after
		/// logout.
		/// </summary>
		public void DeleteCredentials()
		{
			// Delete credentials
			if (Application.Current.Properties.ContainsKey ("UserName") && Application.Current.Properties.ContainsKey ("Password")) {
				Application.Current.Properties ["Password"] = "";
			}
			// Delete session
			if (Application.Current.Properties.ContainsKey ("SessionID") ) {
				Application.Current.Properties ["SessionID"] = "";
			}
		

			Application.Current.SavePropertiesAsync ();
		}

		/// <summary>
		/// Both keys must exist and both values must be non-empty. For example, after
		/// DeleteCredentials the password is "", so this returns false even though UserName is
		/// still set.
		/// </summary>
		public bool DoCredentialsExist()
		{
			if (Application.Current.Properties.ContainsKey ("UserName") && Application.Current.Properties.ContainsKey ("Password")) {
				if (!string.IsNullOrEmpty (Application.Current.Properties ["UserName"].ToString ()) && !string.IsNullOrEmpty (Application.Current.Properties ["Password"].ToString ())) {
					return true;
				}
				return false;
			} 
			return false;
		}
	}
}
