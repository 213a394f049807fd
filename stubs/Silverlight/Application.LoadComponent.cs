// Stand-in for Silverlight's XAML loader: it builds a page's elements from the XAML that the
// build step embeds, and skips what the stand-in has no property for, since nothing is drawn.
using System.Collections;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace System.Windows
{
    public partial class Application
    {
        private static readonly XNamespace XamlNamespace = "http://schemas.microsoft.com/winfx/2006/xaml";

        /// <summary>
        /// Loads "/Assembly;component/Page.xaml" into the component that its x:Class names.
        /// </summary>
        public static void LoadComponent(object component, Uri resourceLocator)
        {
            string Locator = resourceLocator.OriginalString;
            string Resource = Locator.Substring(Locator.IndexOf(";component/") + ";component/".Length);
            FrameworkElement Scope = (FrameworkElement)component;
            Fill(XElement.Load(component.GetType().Assembly.GetManifestResourceStream(Resource)), component, Scope);
        }

        /// <summary>
        /// Sets the element's attributes on Target, hooks its events to the component's methods
        /// and adds its children to the Children or Content property.
        /// </summary>
        private static void Fill(XElement Element, object Target, FrameworkElement Scope)
        {
            Type TargetType = Target.GetType();
            foreach (XAttribute Attribute in Element.Attributes())
            {
                EventInfo Event = TargetType.GetEvent(Attribute.Name.LocalName);
                PropertyInfo Property = TargetType.GetProperty(Attribute.Name.LocalName);
                if (Attribute.Name == XamlNamespace + "Name")
                {
                    ((DependencyObject)Target).Name = Attribute.Value;
                    Scope.Names[Attribute.Value] = Target;
                }
                else if (Attribute.Name.Namespace != XNamespace.None)
                {
                    continue;
                }
                else if (Event != null)
                {
                    Event.AddEventHandler(Target, Delegate.CreateDelegate(Event.EventHandlerType, Scope, Attribute.Value));
                }
                else if (Property != null && Property.CanWrite)
                {
                    Property.SetValue(Target, Property.PropertyType == typeof(Uri) ? new Uri(Attribute.Value, UriKind.RelativeOrAbsolute) : Convert.ChangeType(Attribute.Value, Property.PropertyType));
                }
            }
            foreach (XElement Child in Element.Elements())
            {
                string[] Parts = Child.Name.LocalName.Split('.');
                PropertyInfo Property = Parts.Length == 2 ? TargetType.GetProperty(Parts[1]) : TargetType.GetProperty("Children") ?? TargetType.GetProperty("Content");
                if (Property == null)
                {
                    continue;
                }
                foreach (XElement Item in Parts.Length == 2 ? Child.Elements() : new[] { Child })
                {
                    object Value = Create(Item, Scope);
                    if (Property.GetValue(Target) is IList List)
                    {
                        List.Add(Value);
                    }
                    else
                    {
                        Property.SetValue(Target, Value);
                    }
                }
            }
        }

        /// <summary>
        /// Creates a stand-in element, or one of the component's own classes for a clr-namespace.
        /// </summary>
        private static object Create(XElement Element, FrameworkElement Scope)
        {
            string Namespace = Element.Name.NamespaceName;
            Type ElementType = Namespace.StartsWith("clr-namespace:")
                ? Scope.GetType().Assembly.GetType(Namespace.Substring("clr-namespace:".Length) + "." + Element.Name.LocalName)
                : typeof(Application).Assembly.GetExportedTypes().FirstOrDefault(Candidate => Candidate.Name == Element.Name.LocalName);
            if (ElementType == null)
            {
                throw new InvalidOperationException("Unknown XAML element " + Element.Name);
            }
            object Instance = Activator.CreateInstance(ElementType);
            Fill(Element, Instance, Scope);
            return Instance;
        }
    }
}
