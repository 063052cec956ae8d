// Stand-in of the phone: it starts the app on the stand-in platform, takes the user's
// actions as typed lines and shows the current page as text.
using System.Collections.Concurrent;
using System.IO.IsolatedStorage;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Xml.Linq;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;

namespace PhoneHost
{
    public static class Phone
    {
        public static int Main()
        {
            return Run(Console.In, Console.Out);
        }

        // Actions: tap [NAME], click NAME-or-TEXT, select NAME INDEX, set NAME HH:mm, swipe, back, tiles, quit
        public static int Run(TextReader input, TextWriter output)
        {
            var ui = new UiThread();
            SynchronizationContext before = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(ui);
            Device.In = input;
            Device.Out = output = TextWriter.Synchronized(output);
            PhoneApplicationFrame.Root = null;
            DispatcherTimer.Started.Clear();
            try
            {
                IsolatedStorageSettings.Load(typeof(SleepTimer.App).Assembly.GetName().Name);
                new SleepTimer.App();
                PhoneApplicationService.Current.Launch();
                XElement manifest = XElement.Load(Application.GetResourceStream(new Uri("/Properties/WMAppManifest.xml", UriKind.Relative)).Stream);
                string startPage = manifest.Descendants().First(e => e.Name.LocalName == "DefaultTask").Attribute("NavigationPage").Value;
                PhoneApplicationFrame.Root.Navigate(new Uri("/" + startPage, UriKind.Relative));
                string line = "";
                do
                {
                    if (line.Length > 0 && !Do(line, output))
                    {
                        break;
                    }
                    ui.Pump();
                    DispatcherTimer.TickAll();
                    Print(output);
                }
                while ((line = input.ReadLine()?.Trim()) != null);
                PhoneApplicationService.Current.Close();
                return 0;
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(before);
            }
        }

        // false when the app closes
        static bool Do(string line, TextWriter output)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            string rest = line.Substring(words[0].Length).Trim();
            PhoneApplicationFrame frame = PhoneApplicationFrame.Root;
            var page = (FrameworkElement)frame.Content;
            object named = words.Length > 1 ? page.FindName(words[1]) : page;
            int index = words.Length > 2 && int.TryParse(words[2], out int number) ? number : -1;
            switch (words[0])
            {
                case "quit":
                    return false;
                case "back":
                    return frame.GoBack();
                case "tiles":
                    output.WriteLine("tile back: " + ShellTile.Primary.Data.BackTitle + " | " + ShellTile.Primary.Data.BackContent);
                    return true;
                case "tap" when named is FrameworkElement tapped:
                    for (; tapped != null; tapped = tapped.Parent)
                    {
                        tapped.RaiseTap();
                    }
                    return true;
                case "click" when Elements(page).OfType<ButtonBase>().FirstOrDefault(b => b.Name == rest || Equals(b.Content, rest)) is ButtonBase button:
                    button.RaiseClick();
                    return true;
                case "swipe" when Elements(page).OfType<Pivot>().FirstOrDefault() is Pivot pivot:
                    pivot.SelectedIndex = (pivot.SelectedIndex + 1) % pivot.Items.Count;
                    pivot.RaiseManipulationCompleted();
                    return true;
                case "select" when named is Pivot pivot && index >= 0 && index < pivot.Items.Count:
                    pivot.SelectedIndex = index;
                    return true;
                case "select" when named is ListPicker picker && index >= 0 && index < picker.ItemsSource.Cast<object>().Count():
                    picker.SelectedIndex = index;
                    return true;
                case "set" when named is TimePicker picker && words.Length > 2 && TimeSpan.TryParse(words[2], out TimeSpan time):
                    picker.Value = (picker.Value ?? DateTime.Today).Date + time;
                    return true;
                default:
                    output.WriteLine("unknown action or name: " + line);
                    return true;
            }
        }

        static IEnumerable<FrameworkElement> Elements(FrameworkElement root)
        {
            return new[] { root }.Concat(root.LogicalChildren.OfType<FrameworkElement>().SelectMany(Elements));
        }

        static void Print(TextWriter output)
        {
            object page = ((ContentControl)Application.Current.RootVisual).Content;
            output.WriteLine("== " + page.GetType().Name + " ==");
            Render(page, output);
        }

        static void Render(object element, TextWriter output)
        {
            switch (element)
            {
                case UIElement hidden when hidden.Visibility == Visibility.Collapsed:
                    break;
                case TextBlock text when !string.IsNullOrEmpty(text.Text):
                    output.WriteLine(text.Text);
                    break;
                case ButtonBase button:
                    output.WriteLine(("<" + button.Content + "> " + button.Name).Trim());
                    break;
                case Image image:
                    output.WriteLine("<image> " + image.Name);
                    break;
                case Pivot pivot:
                    output.WriteLine(pivot.Title);
                    output.WriteLine(pivot.Name + ": " + string.Join("  ", pivot.Items.Select((item, i) => i == pivot.SelectedIndex ? "[" + ((PivotItem)item).Header + "]" : ((PivotItem)item).Header)));
                    Render(pivot.Items[pivot.SelectedIndex], output);
                    break;
                case ListPicker picker:
                    FrameworkElement selected = picker.ItemTemplate.LoadContent();
                    selected.DataContext = picker.SelectedItem;
                    var texts = new StringWriter();
                    Render(selected, texts);
                    output.WriteLine(picker.Name + ": " + picker.Header + ": " + texts.ToString().ReplaceLineEndings(" ").Trim());
                    break;
                case TimePicker picker:
                    output.WriteLine(picker.Name + ": " + picker.Value?.ToString("t"));
                    break;
                case FrameworkElement parent:
                    foreach (object child in parent.LogicalChildren)
                    {
                        Render(child, output);
                    }
                    break;
            }
        }

        // The phone's UI thread: what a BackgroundWorker hands back runs here, and the phone
        // waits for the worker before it shows the next screen
        class UiThread : SynchronizationContext
        {
            readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
            int operations;

            /// <summary>
            /// Posted callbacks wait in the queue until Pump runs them on the thread that calls
            /// Pump, unlike the base SynchronizationContext, whose Post hands them to the thread
            /// pool.
            /// </summary>
            public override void Post(SendOrPostCallback d, object state)
            {
                queue.Add(() => d(state));
            }

            /// <summary>
            /// The base SynchronizationContext does nothing here; this one counts started
            /// operations so Pump keeps waiting while any remain.
            /// </summary>
            public override void OperationStarted()
            {
                Interlocked.Increment(ref operations);
            }

            public override void OperationCompleted()
            {
                Interlocked.Decrement(ref operations);
            }

            public void Pump()
            {
                DateTime deadline = DateTime.Now.AddSeconds(10);
                while ((operations > 0 || queue.Count > 0) && DateTime.Now < deadline)
                {
                    if (queue.TryTake(out Action work, 10))
                    {
                        work();
                    }
                }
            }
        }
    }
}
