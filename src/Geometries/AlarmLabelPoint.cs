/*
 * A map marker control that draws an alarm point at a geographic location from its template parts:
 * an ellipse, a polygon, a viewbox, a tag text block and a tooltip text block. Setting Location
 * writes the coordinate into the geometry, converts it to a logical coordinate through
 * Map.DefaultInstance.CoordHelper, and redraws. Brushes and texts set before the template is
 * applied are held in fields and pushed into the parts by OnApplyTemplate. Once IsLoaded is true,
 * each setter writes its part directly and asks the Layer to update the shape. Clicks on any of
 * the four clickable parts raise ALPMouseLeftButtonDown.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Shapes;
using GeoAPI.Geometries;
using System.Windows.Media.Animation;

namespace DeepEarth.Client.MapControl.Geometries
{
    [TemplatePart(Name = PART_CompositeTransform, Type = typeof(CompositeTransform))]
    public class AlarmLabelPoint : GeometryControlBase<IGeometry>
    {
        /// <summary>
        /// Must match the name of the CompositeTransform in the control's template, because
        /// OnApplyTemplate sets its CenterX and CenterY without checking it.
        /// </summary>
        private const string PART_CompositeTransform = "PART_CompositeTransformAlarmPoint";
        /// <summary>
        /// Raised with this control as sender and null event args, from a left click on the
        /// ellipse, polygon, tag or tooltip part.
        /// </summary>
        public event EventHandler ALPMouseLeftButtonDown;
        private CompositeTransform _compositeTransform;
        /// <summary>
        /// Result of GeoToLogical for the current Location; it stays at (0,0) until Location is
        /// first set.
        /// </summary>
        private Point _logicalCoordinate;
        private Ellipse _ellipse;
        private Polygon _polygon;
        private Brush _stroke;
        private Brush _fill;
        private TextBlock _txtBlkTag;
        /// <summary>
        /// Tag text stored before the template exists, so OnApplyTemplate can apply it later.
        /// </summary>
        private string _TxtBlkTagText;
        private TextBlock _txtToolTip;
        private string _TxtToolTip;
        private Viewbox _ViewBox;

        public Location Location
        {
            get
            {
                // Builds a new Location on every read, so changing the returned object does not
                // move the point.
                return new Location
                {
                    Longitude = this.GeometryItem.Coordinate.X,
                    Latitude = this.GeometryItem.Coordinate.Y,
                    Altitude = this.GeometryItem.Coordinate.Z
                };
            }
            set
            {
                this.GeometryItem.Coordinate.X = value.Longitude;
                this.GeometryItem.Coordinate.Y = value.Latitude;
                this.GeometryItem.Coordinate.Z = value.Altitude;

                Location loc = new Location { Longitude = value.Longitude, Latitude = value.Latitude, Altitude = value.Altitude };
                // The logical coordinate is recomputed before Refresh so the redraw uses the new
                // position.
                _logicalCoordinate = Map.DefaultInstance.CoordHelper.GeoToLogical(loc);
                Refresh();
            }
        }

        /// <summary>
        /// The geometry starts at (NaN, NaN), so the point has no real position until Location is
        /// assigned.
        /// </summary>
        public AlarmLabelPoint()
            : base(new GisSharpBlog.NetTopologySuite.Geometries.Point(double.NaN, double.NaN))
        {
            DefaultStyleKey = typeof(AlarmLabelPoint);
            _logicalCoordinate = new Point();
        }

        private void Part_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (ALPMouseLeftButtonDown != null)
                ALPMouseLeftButtonDown(this, null);
        }


        /// <summary>
        /// Tag width last added to Width. It is subtracted before the new width is added, so
        /// repeated template passes don't stack: Width 20 with tag 30 gives 50; a later tag of 40
        /// gives 50 - 30 + 40 = 60.
        /// </summary>
        private double _addedTagWidth;

        /// <summary>
        /// When overridden in a derived class, is invoked whenever application code or internal processes (such as a rebuilding layout pass) call <see cref="M:System.Windows.Controls.Control.ApplyTemplate"/>. In simplest terms, this means the method is called just before a UI element displays in an application. For more information, see Remarks.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Parts are fetched by name and cast directly, so a part of the wrong type throws
            // InvalidCastException.
            _compositeTransform = (CompositeTransform)GetTemplateChild(PART_CompositeTransform);

            _ellipse = (Ellipse)GetTemplateChild("PART_backgroundEllipse");

            _polygon = (Polygon)GetTemplateChild("PART_backgroundPolygon");

            _ViewBox = (Viewbox)GetTemplateChild("PART_backgroundViewbox");


            if (_stroke != null)
            {
                _ellipse.Stroke = _stroke;
                _polygon.Stroke = _stroke;
            }

            // A solid fill becomes a radial gradient on the ellipse: stop 0 is the same color at
            // alpha 170, stop 0.75 is the full color, and the centre (0.5, 0.25) puts the
            // highlight in the upper half. The polygon keeps the flat brush.
            if (_fill is SolidColorBrush)
            {
                // create a radial gradient to simulate color gradient
                Color c = ((SolidColorBrush)_fill).Color;
                Color cHighlight = c;

                cHighlight.A = 170; // In addition to being a gradient effect, 
				// this also has the nice effect of making 
				// the color slightly translucent at the highlight point

                GradientStopCollection gradientStopCollection = new GradientStopCollection();

                GradientStop gradientStop1 = new GradientStop();
                gradientStop1.Color = cHighlight;
                gradientStop1.Offset = 0;

                GradientStop gradientStop2 = new GradientStop();
                gradientStop2.Color = c;
                gradientStop2.Offset = 0.75;

                gradientStopCollection.Add(gradientStop1);
                gradientStopCollection.Add(gradientStop2);


                RadialGradientBrush colorGradient = new RadialGradientBrush(gradientStopCollection);
                colorGradient.Center = new Point(0.5, 0.25);

                _ellipse.Fill = colorGradient;

                _polygon.Fill = _fill;
            }
            else if (_fill != null)
            {
                _ellipse.Fill = _fill;
                _polygon.Fill = _fill;
            }

            _txtBlkTag = (TextBlock)GetTemplateChild("PART_AlarmTag");
            // When a text block was assigned through TxtBlkTag, it replaces the template's tag
            // part, and the stored text is written into that block.
            if (_TxtBlkTag != null)
            {
                _txtBlkTag = _TxtBlkTag;
            }

            if (_TxtBlkTagText != null)
            {
                _txtBlkTag.Text = _TxtBlkTagText;
            }

            _txtToolTip = (TextBlock)GetTemplateChild("PART_AlarmToolTip");
            if (_TxtToolTip != null)
            {
                _txtToolTip.Text = _TxtToolTip;
            }

            // Setting the transform centre to the anchor makes ScaleAdjustment scale the marker
            // about its anchor.
            _compositeTransform.CenterX = this.Anchor.X;
            _compositeTransform.CenterY = this.Anchor.Y;

            // From here on, the property setters write straight into the parts instead of only
            // storing values.
            this.IsLoaded = true;


            // The control is measured and placed before the tag's ActualWidth is read below.
            this.ForceMeasure();
            if (this.Layer != null)
            {
                this.Layer.UpdateChildLocation(this);
            }

            if (_txtBlkTag != null)
            {
                this.Width = this.Width - _addedTagWidth + _txtBlkTag.ActualWidth;
                _addedTagWidth = _txtBlkTag.ActualWidth;

                // Horizontal anchor is half the ellipse width as a fraction of the whole width,
                // with y = 1 at the bottom edge. For example, an ellipse of 20 in a width of 80
                // gives x = 0.125, the ellipse's centre.
                double x = _ellipse.Width / this.Width / 2;
                double y = 1;

                this.AnchorPoint = new Point(x, y);

                base.OnApplyTemplate();
            }

            // OnApplyTemplate can run more than once, with the same or new parts. Each handler is
            // taken off before it is hooked, so one click raises one event.
            _ellipse.MouseLeftButtonDown -= Part_MouseLeftButtonDown;
            _ellipse.MouseLeftButtonDown += Part_MouseLeftButtonDown;
            _polygon.MouseLeftButtonDown -= Part_MouseLeftButtonDown;
            _polygon.MouseLeftButtonDown += Part_MouseLeftButtonDown;
            _txtBlkTag.MouseLeftButtonDown -= Part_MouseLeftButtonDown;
            _txtBlkTag.MouseLeftButtonDown += Part_MouseLeftButtonDown;
            _txtToolTip.MouseLeftButtonDown -= Part_MouseLeftButtonDown;
            _txtToolTip.MouseLeftButtonDown += Part_MouseLeftButtonDown;
        }

        public Point LogicalCoordinate
        {
            get { return _logicalCoordinate; }
        }

        /// <summary>
        /// The layer's location update is answered by a full Refresh.
        /// </summary>
        internal override void UpdateLocation()
        {
            Refresh();
        }

        public override double ScaleAdjustment
        {
            get
            {
                return base.ScaleAdjustment;
            }
            set
            {
                base.ScaleAdjustment = value;
                // Before the template is applied, only the base value is stored; the transform
                // scales once it exists.
                if (_compositeTransform != null)
                {
                    _compositeTransform.ScaleX = this.ScaleAdjustment;
                    _compositeTransform.ScaleY = this.ScaleAdjustment;
                }
            }
        }

        /// <summary>
        /// Reports an intersection for any rectangle, whatever the point's position.
        /// </summary>
        public override bool Intersects(Rect bounds)
        {
            return true;
        }

        public string TxtBlkTagText
        {
            get { return _TxtBlkTagText; }
            // Like the other setters, this stores the value and, once loaded, writes the part and
            // calls Layer.UpdateShape.
            set
            {
                _TxtBlkTagText = value;
                if (IsLoaded)
                {
                    _txtBlkTag.Text = _TxtBlkTagText;
                    if (this.Layer != null)
                    {
                        this.Layer.UpdateShape(this);
                    }
                }
            }
        }

        public TextBlock TxtBlkTag
        {
            get { return _TxtBlkTag; }
            set
            {
                _TxtBlkTag = value;

                // Moves the click handler from the text block in use to the new one, so only the
                // current block raises the event.
                if (IsLoaded)
                {
                    _txtBlkTag.MouseLeftButtonDown -= Part_MouseLeftButtonDown;
                    _txtBlkTag = _TxtBlkTag;
                    _txtBlkTag.MouseLeftButtonDown += Part_MouseLeftButtonDown;

                    if (this.Layer != null)
                    {
                        this.Layer.UpdateShape(this);
                    }
                }

            }
        }

        /// <summary>
        /// The caller-supplied tag block; _txtBlkTag is the block actually in use, which is the
        /// template part when this is null.
        /// </summary>
        private TextBlock _TxtBlkTag;

        public string TxtToolTip
        {
            get { return _TxtToolTip; }
            set
            {
                _TxtToolTip = value;
                if (IsLoaded)
                {
                    _txtToolTip.Text = _TxtToolTip;
                    if (this.Layer != null)
                    {
                        this.Layer.UpdateShape(this);
                    }
                }
            }
        }

        public Brush Stroke
        {
            get { return _stroke; }
            set
            {
                _stroke = value;
                if (IsLoaded)
                {
                    _ellipse.Stroke = _stroke;
                    _polygon.Stroke = _stroke;
                    if (this.Layer != null)
                    {
                        this.Layer.UpdateShape(this);
                    }
                }
            }
        }

        public Brush Fill
        {
            get { return _fill; }
            // After loading, the brush goes to both shapes as is. The solid-color gradient is
            // built only in OnApplyTemplate.
            set
            {
                _fill = value;
                if (IsLoaded)
                {
                    _ellipse.Fill = _fill;
                    _polygon.Fill = _fill;
                    if (this.Layer != null)
                    {
                        this.Layer.UpdateShape(this);
                    }
                }
            }
        }
    }
}
