/*
 * The first Map constructed becomes DefaultInstance for good, and layers take their coordinate
 * transform from it, so one must exist before any control is placed.
 */
namespace DeepEarth.Client.MapControl
{
    public class Map
    {
        public Map()
        {
            if (DefaultInstance == null)
            {
                DefaultInstance = this;
            }
            this.CoordHelper = new CoordTransform();
        }

        /// <summary>
        /// The first Map created.
        /// </summary>
        public static Map DefaultInstance { get; private set; }

        public CoordTransform CoordHelper { get; private set; }
    }
}
