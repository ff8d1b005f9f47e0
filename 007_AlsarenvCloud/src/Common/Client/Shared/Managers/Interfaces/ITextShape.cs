/*
 * Extends ISimpleShape with a read-only TextShapeState and a settable Text.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces
{
    public interface ITextShape : ISimpleShape
    {
        TextShapeState State { get; }

        string Text { get; set; }
    }
}
