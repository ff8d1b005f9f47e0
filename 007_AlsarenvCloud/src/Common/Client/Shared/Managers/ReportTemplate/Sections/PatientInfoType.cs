/*
 * Patient info fields a report template section can show, ending with UserDefined for fields
 * outside the fixed list.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Managers.ReportTemplate.Sections
{
    public enum PatientInfoType
    {
        Id,
        Name,
        Age,
        Gender,
        Nation,
        ExamDate,
        BBT,
        LMP,
        GA,
        EDD,
        PerfPhysician,
        RefPhysician,
        Operator,
        UserDefined
    }
}
