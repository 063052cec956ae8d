// Stand-in of the Windows Phone platform: the app's life cycle and tile (Microsoft.Phone.Shell),
// the store, browser and mail tasks, the store's licence, the app's settings and its timers.
using System.Text.Json;
using System.Windows;

namespace Microsoft.Phone.Shell
{
    public class LaunchingEventArgs : EventArgs
    {
    }

    public class ClosingEventArgs : EventArgs
    {
    }

    public class ActivatedEventArgs : EventArgs
    {
    }

    public class DeactivatedEventArgs : EventArgs
    {
    }

    public enum IdleDetectionMode
    {
        Enabled,
        Disabled
    }

    public class PhoneApplicationService
    {
        public PhoneApplicationService()
        {
            Current = this;
        }

        public static PhoneApplicationService Current { get; private set; }

        public IdleDetectionMode UserIdleDetectionMode { get; set; }

        public event EventHandler<LaunchingEventArgs> Launching;

        public event EventHandler<ClosingEventArgs> Closing;

        public event EventHandler<ActivatedEventArgs> Activated;

        public event EventHandler<DeactivatedEventArgs> Deactivated;

        internal void Launch()
        {
            Launching?.Invoke(this, new LaunchingEventArgs());
        }

        internal void Close()
        {
            Closing?.Invoke(this, new ClosingEventArgs());
            System.IO.IsolatedStorage.IsolatedStorageSettings.ApplicationSettings.Save();
        }

        internal void Deactivate()
        {
            Deactivated?.Invoke(this, new DeactivatedEventArgs());
            System.IO.IsolatedStorage.IsolatedStorageSettings.ApplicationSettings.Save();
        }

        internal void Activate()
        {
            Activated?.Invoke(this, new ActivatedEventArgs());
        }
    }

    public class StandardTileData
    {
        public string BackTitle { get; set; }

        public string BackContent { get; set; }
    }

    public class ShellTile
    {
        // The app's primary tile
        internal static ShellTile Primary = new ShellTile();

        internal StandardTileData Data { get; private set; } = new StandardTileData();

        public static IEnumerable<ShellTile> ActiveTiles
        {
            get { return new[] { Primary }; }
        }

        public void Update(StandardTileData data)
        {
            Data = data;
        }
    }
}

namespace Microsoft.Phone.Tasks
{
    // Show() prints the task with the fields that were set: the browser, mail and store are not here
    public enum MarketplaceContentType
    {
        Applications
    }

    public class MarketplaceDetailTask
    {
        public MarketplaceContentType ContentType { get; set; }

        public void Show()
        {
            Device.Show(this);
        }
    }

    public class MarketplaceSearchTask
    {
        public string SearchTerms { get; set; }

        public void Show()
        {
            Device.Show(this);
        }
    }

    public class MarketplaceReviewTask
    {
        public void Show()
        {
            Device.Show(this);
        }
    }

    public class EmailComposeTask
    {
        public string To { get; set; }

        public string Subject { get; set; }

        public string Body { get; set; }

        public void Show()
        {
            Device.Show(this);
        }
    }

    public class WebBrowserTask
    {
        public string URL { get; set; }

        public Uri Uri { get; set; }

        public void Show()
        {
            Device.Show(this);
        }
    }
}

namespace Microsoft.Phone.Marketplace
{
    public class LicenseInformation
    {
        // The store's stand-in: the app is not bought here; only a test's own call may say it is
        internal static bool Bought;

        public bool IsTrial()
        {
            return !Bought;
        }
    }
}

namespace System.IO.IsolatedStorage
{
    // The app's settings, kept in a file of its own under the user's local application data
    public class IsolatedStorageSettings
    {
        internal static string Folder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
        static IsolatedStorageSettings applicationSettings;
        readonly string path;
        readonly Dictionary<string, object> values = new Dictionary<string, object>();

        IsolatedStorageSettings(string path)
        {
            this.path = path;
            if (File.Exists(path))
            {
                foreach (var value in JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)))
                {
                    values.Add(value.Key, value.Value);
                }
            }
        }

        public static IsolatedStorageSettings ApplicationSettings
        {
            get { return applicationSettings; }
        }

        public object this[string key]
        {
            get { return values[key]; }
            set { values[key] = value; }
        }

        public void Add(string key, object value)
        {
            values.Add(key, value);
        }

        public void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            // Each value is stored as its string form and read back as a string, so a bool or a
            // number saved here comes back as a string after the next load. The platform's
            // settings keep each value's type.
            File.WriteAllText(path, JsonSerializer.Serialize(values.ToDictionary(value => value.Key, value => Convert.ToString(value.Value))));
        }

        // At launch: the settings of the app named
        internal static void Load(string app)
        {
            applicationSettings = new IsolatedStorageSettings(Path.Combine(Folder, app, "settings.json"));
        }
    }
}

namespace System.Windows.Threading
{
    public class DispatcherTimer
    {
        internal static List<DispatcherTimer> Started = new List<DispatcherTimer>();

        public TimeSpan Interval { get; set; }

        public event EventHandler Tick;

        public void Start()
        {
            if (!Started.Contains(this))
            {
                Started.Add(this);
            }
        }

        public void Stop()
        {
            Started.Remove(this);
        }

        // Between the user's actions the phone ticks every started timer until all have stopped
        internal static void TickAll()
        {
            // Interval is ignored: every started timer ticks in back-to-back rounds, at most 1000,
            // with no wait between them. A platform DispatcherTimer instead ticks once per
            // Interval on the UI thread.
            for (int round = 0; round < 1000 && Started.Count > 0; round++)
            {
                foreach (DispatcherTimer timer in Started.ToArray())
                {
                    timer.Tick?.Invoke(timer, EventArgs.Empty);
                }
            }
        }
    }
}
