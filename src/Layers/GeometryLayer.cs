using System.Windows;
using System.Windows.Controls;
using DeepEarth.Client.MapControl.Geometries;
using GeoAPI.Geometries;

namespace DeepEarth.Client.MapControl.Layers
{
    /// <summary>
    /// A canvas over the map that places geometry controls on their logical positions.
    /// </summary>
    public class GeometryLayer : Canvas
    {
        public void Add<T>(GeometryControlBase<T> control) where T : IGeometry
        {
            control.Layer = this;
            this.Children.Add(control);
            control.UpdateLocation();
        }

        /// <summary>
        /// Puts the control's anchor on its geometry's logical position, scaled to the layer's size.
        /// </summary>
        public void UpdateChildLocation<T>(GeometryControlBase<T> control) where T : IGeometry
        {
            Location location = new Location { Longitude = control.GeometryItem.Coordinate.X, Latitude = control.GeometryItem.Coordinate.Y };
            Point logical = Map.DefaultInstance.CoordHelper.GeoToLogical(location);
            SetLeft(control, logical.X * this.Width - control.Anchor.X);
            SetTop(control, logical.Y * this.Height - control.Anchor.Y);
        }

        public void UpdateShape<T>(GeometryControlBase<T> control) where T : IGeometry
        {
            this.UpdateChildLocation(control);
        }
    }
}
