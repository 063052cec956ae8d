// Stand-in of the Windows Phone platform: the XAML loader behind Application.LoadComponent.
// Layout and styling attributes that the stand-in has no member for are skipped.
using System.Collections;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace System.Windows
{
    internal class XamlReader
    {
        static readonly XNamespace x = "http://schemas.microsoft.com/winfx/2006/xaml";
        readonly object component;

        internal XamlReader(object component)
        {
            this.component = component;
        }

        internal void Fill(object target, XElement element)
        {
            foreach (XAttribute attribute in element.Attributes().Where(a => !a.IsNamespaceDeclaration && !a.Name.LocalName.Contains('.')))
            {
                EventInfo handler = target.GetType().GetEvent(attribute.Name.LocalName);
                PropertyInfo property = target.GetType().GetProperty(attribute.Name.LocalName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (attribute.Name == x + "Name")
                {
                    Register(attribute.Value, target);
                }
                else if (handler != null)
                {
                    handler.AddEventHandler(target, Delegate.CreateDelegate(handler.EventHandlerType, component, attribute.Value));
                }
                else if (property != null && attribute.Name.Namespace == XNamespace.None)
                {
                    Set(target, property, attribute.Value);
                }
            }
            foreach (XElement child in element.Elements())
            {
                string name = child.Name.LocalName;
                if (!name.Contains('.'))
                {
                    Add(target, Create(child, target as FrameworkElement));
                    continue;
                }
                object collection = target.GetType().GetProperty(name.Substring(name.IndexOf('.') + 1))?.GetValue(target);
                foreach (XElement item in collection == null ? Enumerable.Empty<XElement>() : child.Elements())
                {
                    object value = Create(item, target as FrameworkElement);
                    if (collection is IDictionary resources)
                    {
                        resources[(string)item.Attribute(x + "Key") ?? (string)item.Attribute(x + "Name")] = value;
                    }
                    else
                    {
                        ((IList)collection).Add(value);
                    }
                }
            }
        }

        internal object Create(XElement element, FrameworkElement parent)
        {
            string ns = element.Name.NamespaceName;
            Type type;
            if (ns.StartsWith("clr-namespace:"))
            {
                string name = ns.Substring(14).Split(';')[0] + "." + element.Name.LocalName;
                type = (ns.Contains(";assembly=") ? GetType().Assembly : component.GetType().Assembly).GetType(name, true);
            }
            else
            {
                type = GetType().Assembly.GetType("System.Windows.Controls." + element.Name.LocalName) ?? GetType().Assembly.GetType("System.Windows." + element.Name.LocalName, true);
            }
            if (type == typeof(DataTemplate))
            {
                var template = new DataTemplate(element, this, parent);
                string name = (string)element.Attribute(x + "Name");
                if (name != null)
                {
                    Register(name, template);
                }
                return template;
            }
            object created = Activator.CreateInstance(type);
            if (created is FrameworkElement child)
            {
                child.Parent = parent;
            }
            Fill(created, element);
            return created;
        }

        static void Add(object target, object child)
        {
            if (target is Controls.Panel panel)
            {
                panel.Children.Add((UIElement)child);
            }
            else if (target is Microsoft.Phone.Controls.Pivot pivot)
            {
                pivot.Items.Add(child);
            }
            else
            {
                ((Controls.ContentControl)target).Content = child;
            }
        }

        void Register(string name, object named)
        {
            ((FrameworkElement)component).names[name] = named;
            if (named is FrameworkElement element)
            {
                element.Name = name;
            }
        }

        // "text", {StaticResource K}, {Binding prop} or {Binding Path=a.b, Source={StaticResource K}}
        static void Set(object target, PropertyInfo property, string text)
        {
            Match markup = Regex.Match(text, @"^\{(?<kind>\w+) (Path=)?(?<path>[\w.]+)(, Source=\{StaticResource (?<source>\w+)\})?\}$");
            // Only these four markup forms are recognised. Any other brace expression, such as one
            // with Mode or Converter, is set as its literal text, unlike the platform, which
            // parses it as markup.
            if (!markup.Success)
            {
                // The text goes in unconverted, so an attribute on a property that is not a
                // string, such as Opacity, makes SetValue throw an ArgumentException. The XAML
                // parser instead converts the text to the property's type.
                property.SetValue(target, text);
            }
            else if (markup.Groups["kind"].Value == "StaticResource")
            {
                property.SetValue(target, Lookup(markup.Groups["path"].Value, target as FrameworkElement));
            }
            else if (markup.Groups["source"].Success)
            {
                property.SetValue(target, Evaluate(Lookup(markup.Groups["source"].Value, target as FrameworkElement), markup.Groups["path"].Value));
            }
            else
            {
                ((FrameworkElement)target).bindings.Add(context => property.SetValue(target, Evaluate(context, markup.Groups["path"].Value)));
            }
        }

        static object Evaluate(object source, string path)
        {
            foreach (string name in path.Split('.'))
            {
                source = source.GetType().GetProperty(name).GetValue(source);
            }
            return source;
        }

        static object Lookup(string key, FrameworkElement element)
        {
            for (; element != null; element = element.Parent)
            {
                if (element.Resources.TryGetValue(key, out object found))
                {
                    return found;
                }
            }
            return Application.Current.Resources[key];
        }
    }
}
