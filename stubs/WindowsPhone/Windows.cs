// Stand-in of the Windows Phone platform (Silverlight's System.Windows): the types and
// members the app uses. It draws nothing; it keeps the elements and their values.
using System.Collections;
using System.Reflection;
using System.Windows.Interop;
using System.Windows.Resources;
using Microsoft.Phone.Shell;

namespace System.Windows
{
    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);

    public class RoutedEventArgs : EventArgs
    {
    }

    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
    }

    public enum Visibility
    {
        Visible,
        Collapsed
    }

    public class ResourceDictionary : Dictionary<object, object>
    {
    }

    public class UIElement
    {
        public Visibility Visibility { get; set; }

        public double Opacity { get; set; } = 1;

        public event EventHandler<Input.GestureEventArgs> Tap;

        public event EventHandler<Input.ManipulationCompletedEventArgs> ManipulationCompleted;

        internal void RaiseTap()
        {
            Tap?.Invoke(this, new Input.GestureEventArgs());
        }

        internal void RaiseManipulationCompleted()
        {
            ManipulationCompleted?.Invoke(this, new Input.ManipulationCompletedEventArgs());
        }
    }

    public class FrameworkElement : UIElement
    {
        object dataContext;
        internal Dictionary<string, object> names = new Dictionary<string, object>();
        internal List<Action<object>> bindings = new List<Action<object>>();

        internal string Name { get; set; }

        internal FrameworkElement Parent { get; set; }

        public ResourceDictionary Resources { get; } = new ResourceDictionary();

        public event RoutedEventHandler Loaded;

        // {Binding prop} is read from the DataContext once, when it is set
        internal object DataContext
        {
            get { return dataContext; }
            set
            {
                dataContext = value;
                Bind(value);
            }
        }

        internal virtual IEnumerable<object> LogicalChildren
        {
            get { return Enumerable.Empty<object>(); }
        }

        public object FindName(string name)
        {
            for (FrameworkElement element = this; element != null; element = element.Parent)
            {
                if (element.names.TryGetValue(name, out object found))
                {
                    return found;
                }
            }
            return null;
        }

        internal void RaiseLoaded()
        {
            Loaded?.Invoke(this, new RoutedEventArgs());
        }

        void Bind(object context)
        {
            bindings.ForEach(binding => binding(context));
            foreach (FrameworkElement child in LogicalChildren.OfType<FrameworkElement>().Where(c => c.dataContext == null))
            {
                child.Bind(context);
            }
        }
    }

    public class DataTemplate
    {
        readonly Xml.Linq.XElement element;
        readonly XamlReader reader;
        readonly FrameworkElement owner;

        internal DataTemplate(Xml.Linq.XElement element, XamlReader reader, FrameworkElement owner)
        {
            this.element = element;
            this.reader = reader;
            this.owner = owner;
        }

        public FrameworkElement LoadContent()
        {
            return (FrameworkElement)reader.Create(element.Elements().First(), owner);
        }
    }

    public class Application
    {
        public Application()
        {
            Current = this;
        }

        public static Application Current { get; private set; }

        public ResourceDictionary Resources { get; } = new ResourceDictionary();

        public IList ApplicationLifetimeObjects { get; } = new List<object>();

        public SilverlightHost Host { get; } = new SilverlightHost();

        public UIElement RootVisual { get; set; }

        /// <summary>
        /// Nothing in this stub raises UnhandledException, unlike Silverlight, which raises it for
        /// exceptions that no code catches.
        /// </summary>
        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        public static void LoadComponent(object component, Uri resourceLocator)
        {
            new XamlReader(component).Fill(component, Xml.Linq.XElement.Load(GetResourceStream(resourceLocator).Stream));
        }

        // "/File.xaml" from the app, "/Assembly;component/File.xaml" from the assembly named
        public static StreamResourceInfo GetResourceStream(Uri uriResource)
        {
            string path = uriResource.OriginalString.TrimStart('/');
            Assembly assembly = Current.GetType().Assembly;
            int component = path.IndexOf(";component/");
            if (component >= 0)
            {
                assembly = Assembly.Load(path.Substring(0, component));
                path = path.Substring(component + 11);
            }
            Stream stream = assembly.GetManifestResourceStream(path);
            return stream == null ? null : new StreamResourceInfo(stream);
        }
    }

    public enum MessageBoxButton
    {
        OKCancel
    }

    public enum MessageBoxResult
    {
        OK,
        Cancel
    }

    public static class MessageBox
    {
        public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button)
        {
            Device.Out.WriteLine(caption + ": " + messageBoxText + " (ok/cancel)");
            // The answer is read from the console: only a trimmed "ok" gives OK, and any other
            // line or the end of input gives Cancel. The platform instead shows a dialog with two
            // buttons.
            return Device.In.ReadLine()?.Trim() == "ok" ? MessageBoxResult.OK : MessageBoxResult.Cancel;
        }
    }

    // What the phone shows and reads from the user; a task takes the user out of the app and back
    internal static class Device
    {
        internal static TextReader In = Console.In;
        internal static TextWriter Out = Console.Out;

        internal static void Show(object task)
        {
            IEnumerable<string> fields = task.GetType().GetProperties()
                .Select(property => (property.Name, Value: property.GetValue(task)))
                .Where(field => field.Value != null)
                .Select(field => " " + field.Name + "=" + field.Value);
            Out.WriteLine(task.GetType().Name + string.Concat(fields));
            PhoneApplicationService.Current.Deactivate();
            PhoneApplicationService.Current.Activate();
        }
    }
}

namespace System.Windows.Interop
{
    public class SilverlightHost
    {
        public Settings Settings { get; } = new Settings();
    }

    public class Settings
    {
        public bool EnableFrameRateCounter { get; set; }
    }
}

namespace System.Windows.Resources
{
    public class StreamResourceInfo
    {
        internal StreamResourceInfo(Stream stream)
        {
            Stream = stream;
        }

        public Stream Stream { get; }
    }
}
