/*
 * Exception whose type name the leaf agency's retry logic recognizes.
 */
using System;

namespace Alsaren.vCloud.Common.Storage.ObjectStorageInfo.Solid
{
  public class NetWorkException:Exception
  {
    public NetWorkException() { }
    public NetWorkException(string msg) : base(msg) { }
  }
}
