// Stand-in for GeoAPI and the early NetTopologySuite: IGeometry and a Point that hand on to
// NetTopologySuite. The point keeps the coordinate it was made with, so X, Y and Z set through
// Coordinate stay.
using NetTopologySuite.Geometries;

namespace GeoAPI.Geometries
{
    public interface IGeometry
    {
        Coordinate Coordinate { get; }
    }
}

namespace GisSharpBlog.NetTopologySuite.Geometries
{
    public class Point : global::NetTopologySuite.Geometries.Point, GeoAPI.Geometries.IGeometry
    {
        public Point(double x, double y)
            : base(new CoordinateZ(x, y, double.NaN))
        {
        }
    }
}
