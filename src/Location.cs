/*
 * Position in degrees; GeoToLogical reads Longitude and Latitude, never Altitude.
 */
namespace DeepEarth.Client.MapControl
{
    public class Location
    {
        public double Longitude { get; set; }
        public double Latitude { get; set; }
        public double Altitude { get; set; }
    }
}
