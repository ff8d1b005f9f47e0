/*
 * Declares a shape with a read-only RegionRect that is moved by a float x and y pair.
 */
using Alsaren.vCloud.Common.Client.Shared.Managers.Remedical.Measure;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces
{
    public interface IShape
    {
        RegionRect RegionRect { get; }
        void Move(float x, float y);
    }
}
