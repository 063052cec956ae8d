// Stand-in of the Windows Phone platform: the controls and input events the app uses.
namespace System.Windows.Controls
{
    public class SelectionChangedEventArgs : RoutedEventArgs
    {
    }

    public class Panel : FrameworkElement
    {
        internal List<UIElement> Children { get; } = new List<UIElement>();

        internal override IEnumerable<object> LogicalChildren
        {
            get { return Children; }
        }
    }

    public class Grid : Panel
    {
    }

    public class StackPanel : Panel
    {
    }

    public class ContentControl : FrameworkElement
    {
        public object Content { get; set; }

        internal override IEnumerable<object> LogicalChildren
        {
            get { return new[] { Content }; }
        }
    }

    public class ScrollViewer : ContentControl
    {
    }

    public class ButtonBase : ContentControl
    {
        public event RoutedEventHandler Click;

        internal void RaiseClick()
        {
            Click?.Invoke(this, new RoutedEventArgs());
        }
    }

    public class Button : ButtonBase
    {
    }

    public class HyperlinkButton : ButtonBase
    {
    }

    public class TextBlock : FrameworkElement
    {
        public string Text { get; set; }
    }

    public class Image : FrameworkElement
    {
    }
}

namespace System.Windows.Controls.Primitives
{
    // What the Pivot and the ListPicker share: SelectionChanged is raised on a change only
    public class Selector : FrameworkElement
    {
        internal int selectedIndex;

        public int SelectedIndex
        {
            get { return selectedIndex; }
            set
            {
                if (value != selectedIndex)
                {
                    selectedIndex = value;
                    // The event args carry nothing in this stub, unlike Silverlight's
                    // SelectionChangedEventArgs, which list the added and removed items.
                    SelectionChanged?.Invoke(this, new SelectionChangedEventArgs());
                }
            }
        }

        public event EventHandler<SelectionChangedEventArgs> SelectionChanged;
    }
}

namespace System.Windows.Input
{
    public class GestureEventArgs : RoutedEventArgs
    {
    }

    public class ManipulationCompletedEventArgs : RoutedEventArgs
    {
    }
}
