
/*
 * Contract for a named setting within a section that reports through IsChanged whether its value
 * has changed and has three change methods.
 */
namespace Alsaren.IUS.Common.Setting.Shared.ConfigModel.Parameters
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
