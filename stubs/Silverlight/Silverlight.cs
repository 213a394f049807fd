// Stand-in for the Silverlight runtime: it draws nothing and plays nothing. It writes to the
// console what a screen or a speaker would give, and runs storyboards and sounds on one queue.
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Input;

namespace System.Windows
{
    public delegate void PropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e);
    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);
    public delegate void StartupEventHandler(object sender, StartupEventArgs e);

    public class RoutedEventArgs : EventArgs
    {
    }

    public class ExceptionRoutedEventArgs : RoutedEventArgs
    {
    }

    public class StartupEventArgs : EventArgs
    {
    }

    public class DependencyPropertyChangedEventArgs
    {
    }

    public class PropertyMetadata
    {
        internal PropertyChangedCallback Callback;

        public PropertyMetadata(PropertyChangedCallback propertyChangedCallback)
        {
            Callback = propertyChangedCallback;
        }
    }

    public class DependencyProperty
    {
        internal PropertyMetadata Metadata;

        public static DependencyProperty Register(string name, Type propertyType, Type ownerType, PropertyMetadata typeMetadata)
        {
            return new DependencyProperty { Metadata = typeMetadata };
        }
    }

    public class DependencyObject
    {
        /// <summary>
        /// The x:Name, kept for the console lines.
        /// </summary>
        internal string Name;
        private Dictionary<DependencyProperty, object> Values = new Dictionary<DependencyProperty, object>();

        public object GetValue(DependencyProperty dp)
        {
            return Values.GetValueOrDefault(dp);
        }

        /// <summary>
        /// The change callback runs only when the value changes.
        /// </summary>
        public void SetValue(DependencyProperty dp, object value)
        {
            object OldValue = GetValue(dp);
            Values[dp] = value;
            if (!Equals(OldValue, value) && dp.Metadata != null)
            {
                dp.Metadata.Callback(this, new DependencyPropertyChangedEventArgs());
            }
        }
    }

    public class UIElement : DependencyObject
    {
        public event MouseButtonEventHandler MouseLeftButtonUp;

        internal virtual void RaiseClick()
        {
            MouseLeftButtonUp?.Invoke(this, new MouseButtonEventArgs());
        }
    }

    public class FrameworkElement : UIElement
    {
        internal Dictionary<string, object> Names = new Dictionary<string, object>();

        public object Tag { get; set; }

        public ResourceDictionary Resources { get; } = new ResourceDictionary();

        public object FindName(string name)
        {
            return Names.TryGetValue(name, out object Element) ? Element : null;
        }
    }

    public class ResourceDictionary : List<object>
    {
    }

    public partial class Application
    {
        public UIElement RootVisual { get; set; }

        public event StartupEventHandler Startup;

        internal void RaiseStartup()
        {
            Startup?.Invoke(this, new StartupEventArgs());
        }
    }

    /// <summary>
    /// The stand-in's own host-side calls, which Silverlight does not have: a host uses them to
    /// start an application, click an element and let time pass.
    /// </summary>
    public static class StandIn
    {
        internal static Queue<Action> Queue = new Queue<Action>();

        /// <summary>
        /// Raises the application's Startup, as the plug-in does when it loads it.
        /// </summary>
        public static void Start(Application App)
        {
            App.RaiseStartup();
        }

        /// <summary>
        /// A mouse click: a Button raises Click, any other element MouseLeftButtonUp.
        /// </summary>
        public static void Click(UIElement Element)
        {
            Element.RaiseClick();
        }

        /// <summary>
        /// Completes every storyboard and sound that has begun, and what they begin in turn.
        /// </summary>
        public static void Run()
        {
            while (Queue.Count > 0)
            {
                Queue.Dequeue()();
            }
        }
    }
}

namespace System.Windows.Controls
{
    public class UserControl : FrameworkElement
    {
        public UIElement Content { get; set; }
    }

    public class ContentControl : FrameworkElement
    {
        public object Content { get; set; }
    }

    public class Button : ContentControl
    {
        public event RoutedEventHandler Click;

        internal override void RaiseClick()
        {
            Click?.Invoke(this, new RoutedEventArgs());
        }
    }

    public class Grid : FrameworkElement
    {
        public List<UIElement> Children { get; } = new List<UIElement>();
    }

    public class TextBlock : FrameworkElement
    {
        private string ShownText;

        public string Text
        {
            get
            {
                return ShownText;
            }
            set
            {
                ShownText = value;
                Console.WriteLine(Name + " shows " + value);
            }
        }
    }

    public class MediaElement : FrameworkElement
    {
        public Uri Source { get; set; }

        public bool AutoPlay { get; set; }

        public TimeSpan Position { get; set; }

        public event RoutedEventHandler MediaEnded;

        public event EventHandler<ExceptionRoutedEventArgs> MediaFailed;

        /// <summary>
        /// Queues MediaEnded, or MediaFailed when the file that Source names is not there.
        /// </summary>
        public void Play()
        {
            bool Found = File.Exists(Source.OriginalString);
            Console.WriteLine(Name + (Found ? " plays " : " fails ") + Source);
            StandIn.Queue.Enqueue(() =>
            {
                if (Found)
                {
                    MediaEnded?.Invoke(this, new RoutedEventArgs());
                }
                else
                {
                    MediaFailed?.Invoke(this, new ExceptionRoutedEventArgs());
                }
            });
        }

        public void Stop()
        {
        }
    }
}

namespace System.Windows.Shapes
{
    public class Rectangle : FrameworkElement
    {
    }
}

namespace System.Windows.Media
{
    public class PlaneProjection : DependencyObject
    {
    }
}

namespace System.Windows.Media.Animation
{
    public class Storyboard : DependencyObject
    {
        public event EventHandler Completed;

        /// <summary>
        /// Queues Completed; the animation itself is not run.
        /// </summary>
        public void Begin()
        {
            Console.WriteLine(Name + " begins");
            StandIn.Queue.Enqueue(() => Completed?.Invoke(this, EventArgs.Empty));
        }
    }
}

namespace System.Windows.Input
{
    public delegate void MouseButtonEventHandler(object sender, MouseButtonEventArgs e);

    public class MouseButtonEventArgs : RoutedEventArgs
    {
    }
}

// These namespaces only need to exist, for the first commit's using lines.
namespace System.Windows.Ink
{
    internal class Stroke
    {
    }
}

namespace System.Windows.Documents
{
    internal class Run
    {
    }
}

namespace System.Windows.Resources
{
    internal class StreamResourceInfo
    {
    }
}
