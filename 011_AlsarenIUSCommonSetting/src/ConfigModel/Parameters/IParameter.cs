/*
 * Contract for a named setting in a section, exposing whether it has changed and methods that
 * change its values.
 */
namespace Alsaren.IUS.Common.Setting.ConfigModel.Parameters
{
    public interface IParameter
    {
        string Name { get; set; }
        string Section { get; set; }
        bool IsChanged { get; }

        void ChangeInitialValue();

        void ChangeSavedValue();

        void ChangeParameterValue(object value);
    }
}
