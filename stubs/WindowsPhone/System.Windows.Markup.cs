// Stand-in for the phone's XAML loading (System.Windows.Markup): reads an app's embedded XAML into
// objects of this library. See README.md.
using System;
using System.Collections;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Xml.Linq;

namespace System.Windows.Markup
{
    /// <summary>
    /// Names the property that a XAML element's child elements fill.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ContentPropertyAttribute : Attribute
    {
        public ContentPropertyAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }

    internal static class XamlLoader
    {
        internal static readonly XNamespace X = "http://schemas.microsoft.com/winfx/2006/xaml";

        /// <summary>
        /// The XAML file embedded in <paramref name="assembly"/> under <paramref name="name"/>, or null.
        /// </summary>
        internal static XElement Read(Assembly assembly, string name)
        {
            using (Stream _Stream = assembly.GetManifestResourceStream(name))
                return _Stream == null ? null : XElement.Load(_Stream);
        }

        internal static void Load(object root, XElement xaml)
        {
            Fill(root, xaml, root);
        }

        internal static PropertyInfo ContentProperty(object target)
        {
            var _Attribute = target.GetType().GetCustomAttribute<ContentPropertyAttribute>();
            return _Attribute == null ? null : target.GetType().GetProperty(_Attribute.Name);
        }

        /// <summary>
        /// Sets the element's plain properties from their text, hooks its events to the methods of
        /// <paramref name="root"/> that they name, and fills its content and property elements.
        /// </summary>
        private static void Fill(object target, XElement element, object root)
        {
            Type _Type = target.GetType();
            foreach (XAttribute _Attribute in element.Attributes())
            {
                string _Name = _Attribute.Name == X + "Name" ? "Name" : _Attribute.Name.Namespace == XNamespace.None ? _Attribute.Name.LocalName : null;
                // xmlns, x:Class, attached properties and {StaticResource} values are skipped, and
                // so is every property that this library doesn't have (layout and styling).
                if (_Name == null || _Name.Contains('.') || _Attribute.Value.StartsWith("{"))
                    continue;
                EventInfo _Event = _Type.GetEvent(_Name);
                PropertyInfo _Property = _Type.GetProperty(_Name);
                if (_Event != null)
                {
                    MethodInfo _Handler = root.GetType().GetMethod(_Attribute.Value, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                    _Event.AddEventHandler(target, Delegate.CreateDelegate(_Event.EventHandlerType, root, _Handler));
                }
                else if (_Property != null && _Property.CanWrite)
                {
                    _Property.SetValue(target, _Property.PropertyType == typeof(object) ? _Attribute.Value : TypeDescriptor.GetConverter(_Property.PropertyType).ConvertFromInvariantString(_Attribute.Value));
                }
            }

            foreach (XElement _Child in element.Elements())
            {
                int _Dot = _Child.Name.LocalName.IndexOf('.');
                if (_Dot < 0)
                {
                    Add(target, ContentProperty(target), Create(_Child, root));
                    continue;
                }
                // A property element such as PhoneApplicationPage.ApplicationBar; those of
                // properties that this library doesn't have (Grid.RowDefinitions) are skipped.
                PropertyInfo _Property = _Type.GetProperty(_Child.Name.LocalName.Substring(_Dot + 1));
                if (_Property != null)
                {
                    foreach (XElement _Item in _Child.Elements())
                        Add(target, _Property, Create(_Item, root));
                }
            }
        }

        /// <summary>
        /// "clr-namespace:N;assembly=A" elements are types of namespace N; those of the default
        /// namespace are controls.
        /// </summary>
        private static object Create(XElement element, object root)
        {
            string _Namespace = element.Name.NamespaceName;
            _Namespace = _Namespace.StartsWith("clr-namespace:") ? _Namespace.Substring(14).Split(';')[0] : "System.Windows.Controls";
            object _Object = Activator.CreateInstance(typeof(XamlLoader).Assembly.GetType(_Namespace + "." + element.Name.LocalName, true));
            Fill(_Object, element, root);
            return _Object;
        }

        private static void Add(object target, PropertyInfo property, object value)
        {
            if (property.GetValue(target) is IList _List)
                _List.Add(value);
            else
                property.SetValue(target, value);
        }
    }
}
