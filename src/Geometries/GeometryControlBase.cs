/*
 * Base for controls that draw one geometry on a GeometryLayer: the layer sets Layer when it adds
 * the control, and Refresh, also run after each template application, asks that layer to put the
 * point named by AnchorPoint (fractions of Width and Height, bottom centre by default) on the
 * geometry. Without a layer, Refresh does nothing.
 */
using System.Windows;
using System.Windows.Controls;
using DeepEarth.Client.MapControl.Layers;
using GeoAPI.Geometries;

namespace DeepEarth.Client.MapControl.Geometries
{
    /// <summary>
    /// A control that shows a geometry on a layer, placed so that its anchor lies on the geometry.
    /// </summary>
    public abstract class GeometryControlBase<T> : Control where T : IGeometry
    {
        protected GeometryControlBase(T geometry)
        {
            this.GeometryItem = geometry;
        }

        public T GeometryItem { get; private set; }

        public GeometryLayer Layer { get; internal set; }

        public bool IsLoaded { get; protected set; }

        public Point AnchorPoint { get; set; } = new Point(0.5, 1);

        public Point Anchor
        {
            // While Width or Height is still NaN, as FrameworkElement starts them, this anchor is
            // NaN too, and so are the left and top the layer sets.
            get { return new Point(this.AnchorPoint.X * this.Width, this.AnchorPoint.Y * this.Height); }
        }

        public virtual double ScaleAdjustment { get; set; } = 1;

        public abstract bool Intersects(Rect bounds);

        internal abstract void UpdateLocation();

        public void ForceMeasure()
        {
            this.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
        }

        public void Refresh()
        {
            if (this.Layer != null)
            {
                this.Layer.UpdateChildLocation(this);
            }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            this.Refresh();
        }
    }
}
