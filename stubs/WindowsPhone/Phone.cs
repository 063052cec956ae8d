// Stand-in of the Windows Phone platform: Microsoft.Phone.Controls (the phone's pages and
// frame, the Pivot and the toolkit's pickers) and System.Windows.Navigation.
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Navigation;

namespace Microsoft.Phone.Controls
{
    public class PhoneApplicationPage : ContentControl
    {
        public NavigationService NavigationService { get; internal set; }
    }

    public class PhoneApplicationFrame : ContentControl
    {
        // The first frame created is the one the phone navigates
        internal static PhoneApplicationFrame Root;
        readonly Stack<PhoneApplicationPage> backStack = new Stack<PhoneApplicationPage>();

        public PhoneApplicationFrame()
        {
            Root = Root ?? this;
        }

        public event EventHandler<NavigationEventArgs> Navigated;

        public event EventHandler<NavigationFailedEventArgs> NavigationFailed;

        public bool Navigate(Uri source)
        {
            var page = Application.GetResourceStream(source);
            string name = page == null ? null : (string)System.Xml.Linq.XElement.Load(page.Stream).Attribute("{http://schemas.microsoft.com/winfx/2006/xaml}Class");
            Type type = name == null ? null : Application.Current.GetType().Assembly.GetType(name);
            if (type == null)
            {
                // The failure args here are empty, unlike the platform's
                // NavigationFailedEventArgs, which give the failed Uri and the exception.
                NavigationFailed?.Invoke(this, new NavigationFailedEventArgs());
                return false;
            }
            if (Content != null)
            {
                backStack.Push((PhoneApplicationPage)Content);
            }
            // Navigation completes before Navigate returns: the page is built, Navigated is raised
            // and then the page's Loaded, all synchronously. The phone's frame instead navigates
            // asynchronously and raises Loaded only once the page has joined the visual tree.
            Show((PhoneApplicationPage)Activator.CreateInstance(type));
            return true;
        }

        internal bool GoBack()
        {
            if (backStack.Count == 0)
            {
                return false;
            }
            Show(backStack.Pop());
            return true;
        }

        void Show(PhoneApplicationPage page)
        {
            page.NavigationService = new NavigationService(this);
            Content = page;
            Navigated?.Invoke(this, new NavigationEventArgs());
            page.RaiseLoaded();
        }
    }

    public class TransitionFrame : PhoneApplicationFrame
    {
    }

    public class Pivot : Selector
    {
        public object Title { get; set; }

        internal List<object> Items { get; } = new List<object>();

        internal override IEnumerable<object> LogicalChildren
        {
            get { return Items; }
        }
    }

    public class PivotItem : ContentControl
    {
        public object Header { get; set; }
    }

    public class ListPicker : Selector
    {
        IEnumerable itemsSource;

        public ListPicker()
        {
            selectedIndex = -1;
        }

        public object Header { get; set; }

        public DataTemplate ItemTemplate { get; set; }

        public DataTemplate FullModeItemTemplate { get; set; }

        // As the toolkit does, a new list with nothing selected selects its first item
        public IEnumerable ItemsSource
        {
            get { return itemsSource; }
            set
            {
                itemsSource = value;
                if (value == null)
                {
                    selectedIndex = -1;
                }
                else if (selectedIndex < 0 && value.GetEnumerator().MoveNext())
                {
                    SelectedIndex = 0;
                }
            }
        }

        public object SelectedItem
        {
            get { return selectedIndex < 0 ? null : itemsSource.Cast<object>().ElementAt(selectedIndex); }
        }

    }

    public class DateTimeValueChangedEventArgs : EventArgs
    {
        internal DateTimeValueChangedEventArgs(DateTime? oldDateTime, DateTime? newDateTime)
        {
            OldDateTime = oldDateTime;
            NewDateTime = newDateTime;
        }

        public DateTime? OldDateTime { get; }

        public DateTime? NewDateTime { get; }
    }

    public class TimePicker : FrameworkElement
    {
        DateTime? value;

        public DateTime? Value
        {
            get { return value; }
            set
            {
                if (value != this.value)
                {
                    DateTime? old = this.value;
                    this.value = value;
                    ValueChanged?.Invoke(this, new DateTimeValueChangedEventArgs(old, value));
                }
            }
        }

        public event EventHandler<DateTimeValueChangedEventArgs> ValueChanged;
    }
}

namespace System.Windows.Navigation
{
    public class NavigationEventArgs : EventArgs
    {
    }

    public class NavigationFailedEventArgs : EventArgs
    {
    }

    public class NavigationService
    {
        readonly Microsoft.Phone.Controls.PhoneApplicationFrame frame;

        internal NavigationService(Microsoft.Phone.Controls.PhoneApplicationFrame frame)
        {
            this.frame = frame;
        }

        public bool Navigate(Uri source)
        {
            return frame.Navigate(source);
        }
    }
}
