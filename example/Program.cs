/*
 * Each point goes through Add, which puts it on the layer before applying its template and prints
 * it. Main then changes one point's tag text and the other's scale and location, and prints both
 * again. Print reads the geographic and logical position, width, anchor, scale and canvas position
 * back from the control, so the output shows what the layer computed.
 */
using System;
using System.Windows.Controls;
using System.Windows.Media;
using DeepEarth.Client.MapControl.Geometries;
using DeepEarth.Client.MapControl.Layers;

namespace DeepEarth.Client.MapControl.Example
{
    /// <summary>
    /// Plays the host: two alarm points on a 1024 x 1024 layer, then a few changes.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            // The instance is not kept, but the first Map becomes Map.DefaultInstance, and
            // GeometryLayer.UpdateChildLocation reads its CoordHelper. Without this line, placing
            // a point on the layer would dereference null.
            new Map();
            GeometryLayer layer = new GeometryLayer { Width = 1024, Height = 1024 };
            AlarmLabelPoint pump = Add(layer, "Pump 3", new Color { A = 255, R = 255 }, 4.35, 50.85);
            AlarmLabelPoint valve = Add(layer, "Valve 12", new Color { A = 255, G = 128 }, -74, 40.7);

            pump.TxtBlkTagText = "Pump 3 restarted";
            valve.ScaleAdjustment = 1.5;
            // Worked: longitude 151.2 gives logical x = (151.2 + 180) / 360 = 0.92, which is about
            // 942 pixels on the 1024-wide layer before the anchor's x is taken off.
            valve.Location = new Location { Longitude = 151.2, Latitude = -33.87 };
            Console.WriteLine("After a new tag text, scale 1.5 and a new location:");
            Print(pump);
            Print(valve);
        }

        private static AlarmLabelPoint Add(GeometryLayer layer, string tag, Color color, double longitude, double latitude)
        {
            AlarmLabelPoint point = new AlarmLabelPoint
            {
                TxtBlkTagText = tag,
                TxtToolTip = tag + " alarm",
                Stroke = new SolidColorBrush(),
                Fill = new SolidColorBrush { Color = color },
                Location = new Location { Longitude = longitude, Latitude = latitude }
            };
            // Adding first sets Layer, so the Refresh that OnApplyTemplate runs can reach
            // UpdateChildLocation. It then places the point again with the anchor that the
            // template gives; applied before Add, the point would keep its earlier position.
            layer.Add(point);
            point.ApplyTemplate();
            Print(point);
            return point;
        }

        private static void Print(AlarmLabelPoint point)
        {
            Console.WriteLine("{0}: ({1}, {2}), logical ({3:0.0000}, {4:0.0000}), width {5}, anchor ({6:0.000}, {7}), scale {8}, at ({9:0.0}, {10:0.0})",
                point.TxtBlkTagText, point.Location.Longitude, point.Location.Latitude, point.LogicalCoordinate.X, point.LogicalCoordinate.Y,
                point.Width, point.AnchorPoint.X, point.AnchorPoint.Y, point.ScaleAdjustment, Canvas.GetLeft(point), Canvas.GetTop(point));
        }
    }
}
