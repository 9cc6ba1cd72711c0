/*
 * xUnit tests of AlarmLabelPoint, each on its own 1024 x 1024 layer once a Map exists. Loaded adds
 * a point to the layer before applying its template, and TestPoint reaches the named template
 * parts through GetTemplateChild. The tests check where the anchor lands, how values set before
 * and after the template reach the parts, when scaling takes effect, click forwarding, and a point
 * without a layer or tag text.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using DeepEarth.Client.MapControl.Geometries;
using DeepEarth.Client.MapControl.Layers;
using Xunit;

namespace DeepEarth.Client.MapControl.Tests
{
    public class AlarmLabelPointTests
    {
        private readonly GeometryLayer _layer = new GeometryLayer { Width = 1024, Height = 1024 };

        public AlarmLabelPointTests()
        {
            // Only the first Map made in the process becomes the default; later ones are created
            // but unused, since the default is never replaced.
            new Map();
        }

        [Fact]
        public void LocationMovesTheGeometryAndPutsTheAnchorOnItsLogicalPosition()
        {
            TestPoint point = this.Loaded(new TestPoint());
            // Longitude and latitude stay 0, and the altitude must still reach the geometry's Z
            // even though GeoToLogical ignores it.
            point.Location = new Location { Altitude = 12 };

            Assert.Equal(12, point.GeometryItem.Coordinate.Z);
            Assert.Equal(new Point(0.5, 0.5), point.LogicalCoordinate);
            // Latitude and longitude 0 give logical (0.5, 0.5), which is 512 on each axis of the
            // layer; the point's anchor is expected at (10, 20) within the control.
            Assert.Equal(new Point(512 - 10, 512 - 20), new Point(Canvas.GetLeft(point), Canvas.GetTop(point)));
        }

        [Fact]
        public void TemplatePartsTakeTheValuesSetBefore()
        {
            SolidColorBrush stroke = new SolidColorBrush();
            SolidColorBrush fill = new SolidColorBrush { Color = new Color { A = 255, R = 200 } };
            TestPoint point = this.Loaded(new TestPoint { TxtBlkTagText = "Pump", TxtToolTip = "Low", Stroke = stroke, Fill = fill });

            RadialGradientBrush gradient = Assert.IsType<RadialGradientBrush>(point.Ellipse.Fill);
            Assert.Same(stroke, point.Ellipse.Stroke);
            Assert.Same(stroke, point.Polygon.Stroke);
            Assert.Same(fill, point.Polygon.Fill);
            // The ellipse gets a gradient built from the solid fill: the fill colour with alpha
            // 170 at offset 0, the fill colour itself at 0.75.
            Assert.Equal(new[] { new Color { A = 170, R = 200 }, fill.Color }, gradient.GradientStops.Select(s => s.Color));
            Assert.Equal(new[] { 0, 0.75 }, gradient.GradientStops.Select(s => s.Offset));
            Assert.Equal(new Point(0.5, 0.25), gradient.Center);
            TextBlock tag = point.Part<TextBlock>("PART_AlarmTag");
            Assert.Equal("Pump", tag.Text);
            Assert.Equal("Low", point.Part<TextBlock>("PART_AlarmToolTip").Text);
            // Worked: "Pump" is 4 characters, so 28 pixels at the stub's 7 per character, making
            // Width 48 and AnchorPoint.X 20 / 48 / 2 ≈ 0.2083, which is 10 pixels in; the
            // transform's centre must sit on that anchor.
            Assert.Equal(20 + tag.ActualWidth, point.Width);
            Assert.Equal(new Point(20 / point.Width / 2, 1), point.AnchorPoint);
            Assert.Equal(point.Anchor, new Point(point.Transform.CenterX, point.Transform.CenterY));

            RadialGradientBrush given = new RadialGradientBrush(new GradientStopCollection());
            // A fill that is not a SolidColorBrush reaches the ellipse unchanged.
            Assert.Same(given, this.Loaded(new TestPoint { Fill = given }).Ellipse.Fill);
        }

        [Fact]
        public void ChangesAfterLoadReachThePartsAndTheLayerReplacesThePoint()
        {
            TestPoint point = this.Loaded(new TestPoint { Location = new Location() });
            SolidColorBrush brush = new SolidColorBrush();
            TextBlock newTag = new TextBlock();
            System.Action[] changes =
            {
                () => point.TxtBlkTagText = "Valve", () => point.TxtToolTip = "Open", () => point.Stroke = brush,
                () => point.Fill = brush, () => point.TxtBlkTag = newTag
            };
            foreach (System.Action change in changes)
            {
                // Moving the point to -1 before each change proves that the change itself places
                // it again: 502 is 512 minus the anchor's 10 at longitude 0.
                Canvas.SetLeft(point, -1);
                change();
                Assert.Equal(502, Canvas.GetLeft(point));
            }

            Assert.Equal("Valve", point.Part<TextBlock>("PART_AlarmTag").Text);
            Assert.Equal("Open", point.Part<TextBlock>("PART_AlarmToolTip").Text);
            Assert.Equal(new[] { brush, brush, brush, brush }, new[] { point.Ellipse.Stroke, point.Ellipse.Fill, point.Polygon.Stroke, point.Polygon.Fill });
            point.TxtBlkTagText = "Gate";
            // After TxtBlkTag is replaced, tag text goes to the new TextBlock.
            Assert.Equal("Gate", newTag.Text);
        }

        [Fact]
        public void ScaleReachesTheTransformOnlyOnceTheTemplateExists()
        {
            TestPoint point = this.Loaded(new TestPoint { ScaleAdjustment = 2 });
            Assert.Equal(2, point.ScaleAdjustment);
            // Set before the template, the scale is kept by the property while the transform stays
            // at 1; only a later set reaches the transform.
            Assert.Equal(1, point.Transform.ScaleX);

            point.ScaleAdjustment = 3;
            Assert.Equal(new Point(3, 3), new Point(point.Transform.ScaleX, point.Transform.ScaleY));
        }

        [Fact]
        public void ClickOnAnyPartRaisesOneEventAlsoAfterASecondTemplateRun()
        {
            TestPoint point = new TestPoint();
            point.ApplyTemplate();
            int clicks = 0;
            point.ALPMouseLeftButtonDown += (sender, e) =>
            {
                Assert.Same(point, sender);
                // The forwarded click carries the point as sender and null arguments.
                Assert.Null(e);
                clicks++;
            };
            // OnApplyTemplate runs three times on the same parts (once from ApplyTemplate, twice
            // here), yet each click must count once: 4 parts × 2 runs = 8.
            for (int run = 0; run < 2; run++)
            {
                point.OnApplyTemplate();
                foreach (string part in new[] { "PART_backgroundEllipse", "PART_backgroundPolygon", "PART_AlarmTag", "PART_AlarmToolTip" })
                {
                    point.Part<UIElement>(part).Raise("MouseLeftButtonDown", new MouseButtonEventArgs());
                }
            }
            Assert.Equal(8, clicks);
        }

        [Fact]
        public void PointWithoutLayerOrTagTextStillTakesItsTemplateAndValues()
        {
            // With no layer, Refresh does nothing, and with no tag text the anchor stays at the
            // default (0.5, 1).
            TestPoint point = new TestPoint { TxtToolTip = "Low" };
            point.ApplyTemplate();
            point.Stroke = new SolidColorBrush();

            Assert.Equal("Low", point.Part<TextBlock>("PART_AlarmToolTip").Text);
            Assert.Same(point.Stroke, point.Ellipse.Stroke);
            Assert.Equal(new Point(0.5, 1), point.AnchorPoint);
        }

        /// <summary>
        /// Adding first sets Layer, so the Refresh in OnApplyTemplate places the point with the
        /// anchor the template gives it.
        /// </summary>
        private TestPoint Loaded(TestPoint point)
        {
            _layer.Add(point);
            point.ApplyTemplate();
            return point;
        }

        private class TestPoint : AlarmLabelPoint
        {
            public Ellipse Ellipse
            {
                get { return this.Part<Ellipse>("PART_backgroundEllipse"); }
            }

            public Polygon Polygon
            {
                get { return this.Part<Polygon>("PART_backgroundPolygon"); }
            }

            public CompositeTransform Transform
            {
                get { return this.Part<CompositeTransform>("PART_CompositeTransformAlarmPoint"); }
            }

            /// <summary>
            /// The stub's GetTemplateChild throws for a name not in the template, so a misspelt
            /// part name fails the test instead of giving null.
            /// </summary>
            public T Part<T>(string name)
            {
                return (T)(object)this.GetTemplateChild(name);
            }
        }
    }
}
