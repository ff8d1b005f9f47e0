/*
 * Named configuration parameter that belongs to a section, reports whether it has changed, and can
 * change either its initial value or its current value.
 */
using Alsaren.IUS.Common.ConfigModel.Serializable.Interface;

namespace Alsaren.IUS.Common.ConfigModel.Parameters
{
  public interface IParameter
  {
     string Name { get; set; }
     string Section { get; set; }
     bool IsChanged { get; }
     void ChangeInitialValue();
     void ChangeParameterValue(object value);
  }
}
