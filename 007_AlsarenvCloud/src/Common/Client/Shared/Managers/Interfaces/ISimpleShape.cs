/*
 * Extends IShape with CanFinish, Finished and an IsFinished flag, and takes relative touch points
 * as floats.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces
{
    public interface ISimpleShape : IShape
    {
        bool IsFinished { get; }

        bool CanFinish();
        void Finished();

        void AssignRelativeTouchPoint(float x, float y);
    }
}
