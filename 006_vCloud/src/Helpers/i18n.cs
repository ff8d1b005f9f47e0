/*
 * Looks up resource strings by key in the AppResources resource set, using the current thread's
 * culture rather than AppResources.Culture.
 */
using System;
using System.Resources;
using System.Reflection;
using System.Threading;

namespace vCloud.Helpers
{
  public class i18n
  {
    private static ResourceManager ResMgr = new ResourceManager("vCloud.Resources.AppResources", typeof(i18n).GetTypeInfo().Assembly);

    public static String Translate(String key)
    {
      return ResMgr.GetString(key, Thread.CurrentThread.CurrentCulture);
    }
  }
}
