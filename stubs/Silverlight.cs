// Stand-in for Silverlight, the host of the map control: only the members the map control calls. It
// renders nothing; Raise plays the runtime raising events, and ApplyTemplate reads Themes/generic.xaml.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using System.Xml.Linq;

namespace System.Windows
{
    public class DependencyObject
    {
        /// <summary>
        /// Raises the named event, as the runtime does.
        /// </summary>
        public void Raise(string eventName, EventArgs e)
        {
            FieldInfo field = null;
            for (Type type = this.GetType(); field == null; type = type.BaseType)
            {
                field = type.GetField(eventName, BindingFlags.Instance | BindingFlags.NonPublic);
            }
            ((Delegate)field.GetValue(this))?.DynamicInvoke(this, e);
        }
    }

    public class UIElement : DependencyObject
    {
        internal double Left, Top;
        public event EventHandler<MouseButtonEventArgs> MouseLeftButtonDown;
        public Transform RenderTransform { get; set; }

        /// <summary>
        /// Does nothing here; Silverlight's Measure computes and stores DesiredSize.
        /// </summary>
        public void Measure(Size availableSize)
        {
        }
    }

    public class FrameworkElement : UIElement
    {
        public event EventHandler<RoutedEventArgs> Loaded;
        public event EventHandler<RoutedEventArgs> Unloaded;
        public event EventHandler<SizeChangedEventArgs> SizeChanged;
        public event EventHandler LayoutUpdated;
        public event EventHandler<ValidationErrorEventArgs> BindingValidationError;
        public double Width { get; set; } = double.NaN;
        public double Height { get; set; } = double.NaN;
    }

    public class RoutedEventArgs : EventArgs
    {
    }

    public class SizeChangedEventArgs : RoutedEventArgs
    {
    }

    public struct Point
    {
        public Point(double x, double y)
        {
            this.X = x;
            this.Y = y;
        }

        public double X { get; set; }
        public double Y { get; set; }
    }

    public struct Rect
    {
    }

    public struct Size
    {
        /// <summary>
        /// Both arguments are ignored here, where Silverlight keeps them and rejects negative
        /// sizes.
        /// </summary>
        public Size(double width, double height)
        {
        }
    }

    public sealed class TemplatePartAttribute : Attribute
    {
        public string Name { get; set; }
        public Type Type { get; set; }
    }
}

namespace System.Windows.Controls
{
    public class Control : FrameworkElement
    {
        private Dictionary<string, DependencyObject> _templateChildren;

        protected object DefaultStyleKey { get; set; }

        /// <summary>
        /// Throws where Silverlight returns null: KeyNotFoundException for an unknown name,
        /// NullReferenceException before ApplyTemplate.
        /// </summary>
        protected DependencyObject GetTemplateChild(string childName)
        {
            return _templateChildren[childName];
        }

        public virtual void OnApplyTemplate()
        {
        }

        /// <summary>
        /// Applies the style of DefaultStyleKey the first time; later calls do nothing.
        /// </summary>
        public bool ApplyTemplate()
        {
            if (_templateChildren != null)
            {
                return false;
            }
            _templateChildren = new Dictionary<string, DependencyObject>();
            Type key = (Type)this.DefaultStyleKey;
            XElement style = XDocument.Load(key.Assembly.GetManifestResourceStream("Themes/generic.xaml")).Root.Elements()
                .First(s => s.Attribute("TargetType").Value.Split(':').Last() == key.Name);
            foreach (XElement setter in style.Elements())
            {
                XAttribute value = setter.Attribute("Value");
                if (value != null)
                {
                    XamlReader.SetValue(this, setter.Attribute("Property").Value, value.Value);
                }
                else
                {
                    XamlReader.Load(setter.Descendants().First(e => e.Name.LocalName == "ControlTemplate").Elements().Single(), _templateChildren);
                }
            }
            this.OnApplyTemplate();
            return true;
        }
    }

    public class Panel : FrameworkElement
    {
        /// <summary>
        /// A plain list, so an element that already has a parent can be added again, where
        /// Silverlight's collection throws.
        /// </summary>
        public List<UIElement> Children { get; } = new List<UIElement>();
    }

    public class Canvas : Panel
    {
        public static void SetLeft(UIElement element, double length)
        {
            element.Left = length;
        }

        public static double GetLeft(UIElement element)
        {
            return element.Left;
        }

        public static void SetTop(UIElement element, double length)
        {
            element.Top = length;
        }

        public static double GetTop(UIElement element)
        {
            return element.Top;
        }
    }

    public class TextBlock : FrameworkElement
    {
        public string Text { get; set; } = "";

        /// <summary>
        /// No fonts here: every character is taken to be 7 pixels wide.
        /// </summary>
        public double ActualWidth
        {
            get { return this.Text.Length * 7; }
        }
    }

    public class Viewbox : FrameworkElement
    {
    }

    public class MultiScaleImage : FrameworkElement
    {
        public event EventHandler<RoutedEventArgs> ViewportChanged;
        public event EventHandler<RoutedEventArgs> MotionFinished;
        public event EventHandler<RoutedEventArgs> ImageOpenSucceeded;
        public event EventHandler<RoutedEventArgs> ImageFailed;
        public event EventHandler<RoutedEventArgs> ImageOpenFailed;
    }

    public class ValidationErrorEventArgs : RoutedEventArgs
    {
    }
}

namespace System.Windows.Input
{
    public class MouseButtonEventArgs : RoutedEventArgs
    {
    }
}

namespace System.Windows.Markup
{
    /// <summary>
    /// Builds elements from XAML, recording each x:Name.
    /// </summary>
    public static class XamlReader
    {
        internal static DependencyObject Load(XElement element, IDictionary<string, DependencyObject> names)
        {
            // Silverlight resolves element names through their XML namespaces; here the first
            // DependencyObject type in this assembly with the same local name is taken.
            Type type = typeof(XamlReader).Assembly.GetTypes().First(t => t.Name == element.Name.LocalName && typeof(DependencyObject).IsAssignableFrom(t));
            DependencyObject item = (DependencyObject)Activator.CreateInstance(type);
            foreach (XAttribute attribute in element.Attributes().Where(a => !a.IsNamespaceDeclaration))
            {
                if (attribute.Name.LocalName == "Name")
                {
                    names[attribute.Value] = item;
                }
                else
                {
                    SetValue(item, attribute.Name.LocalName, attribute.Value);
                }
            }
            foreach (XElement child in element.Elements())
            {
                string[] property = child.Name.LocalName.Split('.');
                if (property.Length == 2)
                {
                    item.GetType().GetProperty(property[1]).SetValue(item, Load(child.Elements().Single(), names));
                }
                else
                {
                    ((Panel)item).Children.Add((UIElement)Load(child, names));
                }
            }
            return item;
        }

        internal static void SetValue(DependencyObject item, string name, string value)
        {
            PropertyInfo property = item.GetType().GetProperty(name);
            // Only IConvertible targets such as double or string convert; text that Silverlight
            // parses through type converters, like a Point, throws InvalidCastException here.
            property.SetValue(item, Convert.ChangeType(value, property.PropertyType, CultureInfo.InvariantCulture));
        }
    }
}

namespace System.Windows.Media
{
    public struct Color
    {
        public byte A { get; set; }
        public byte R { get; set; }
        public byte G { get; set; }
        public byte B { get; set; }
    }

    public abstract class Brush
    {
    }

    public class SolidColorBrush : Brush
    {
        public Color Color { get; set; }
    }

    public class GradientStop
    {
        public Color Color { get; set; }
        public double Offset { get; set; }
    }

    public class GradientStopCollection : List<GradientStop>
    {
    }

    public class RadialGradientBrush : Brush
    {
        public RadialGradientBrush(GradientStopCollection gradientStopCollection)
        {
            this.GradientStops = gradientStopCollection;
        }

        public GradientStopCollection GradientStops { get; }
        /// <summary>
        /// Defaults to (0, 0) here; Silverlight centres at (0.5, 0.5).
        /// </summary>
        public Point Center { get; set; }
    }

    public class Transform : DependencyObject
    {
    }

    public class CompositeTransform : Transform
    {
        public double CenterX { get; set; }
        public double CenterY { get; set; }
        public double ScaleX { get; set; } = 1;
        public double ScaleY { get; set; } = 1;
    }
}

namespace System.Windows.Media.Animation
{
    public class Storyboard : DependencyObject
    {
        public event EventHandler Completed;
    }
}

namespace System.Windows.Shapes
{
    public class Shape : FrameworkElement
    {
        public Brush Stroke { get; set; }
        public Brush Fill { get; set; }
    }

    public class Ellipse : Shape
    {
    }

    public class Polygon : Shape
    {
    }
}
