/*
 * Declares a shape that exposes a RegionRect and can be moved by float coordinates.
 */
using Alsaren.vCloud.Common.Client.Managers.Remedical.Measure;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    public interface IShape
    {
        RegionRect RegionRect { get; }

        void Move(float x, float y);
    }
}
