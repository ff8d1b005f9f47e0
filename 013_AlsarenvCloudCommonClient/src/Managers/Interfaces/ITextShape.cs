/*
 * Extends ISimpleShape with editable Text and a read-only TextShapeState.
 */
namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    public interface ITextShape : ISimpleShape
    {
        TextShapeState State { get; }

        string Text { get; set; }
    }
}
