/*
 * Extends IShape with a finish step: CanFinish, Finished, an IsFinished flag and relative
 * touch-point assignment.
 */
namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    public interface ISimpleShape : IShape
    {
        bool IsFinished { get; }

        bool CanFinish();
        void Finished();
        /// <summary>
        /// Takes float coordinates like IShape.Move.
        /// </summary>
        void AssignRelativeTouchPoint(float x, float y);
    }
}
