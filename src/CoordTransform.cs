using System;
using System.Windows;

namespace DeepEarth.Client.MapControl
{
    public class CoordTransform
    {
        /// <summary>
        /// Converts to the unit square of the spherical Mercator world, north up. Altitude does not enter.
        /// </summary>
        public Point GeoToLogical(Location location)
        {
            double sinLatitude = Math.Sin(location.Latitude * Math.PI / 180);
            double y = 0.5 - Math.Log((1 + sinLatitude) / (1 - sinLatitude)) / (4 * Math.PI);
            return new Point((location.Longitude + 180) / 360, y);
        }
    }
}
