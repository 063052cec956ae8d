/*
 * Drives the main page of a bedtime calculator. From a chosen fall-asleep delay and a wake-up
 * time, it shows when to wake if going to bed now and when to go to bed for a given wake-up time,
 * both in steps of 1.5 hours. The constructor fills the delay list and restores the last choices
 * from isolated storage, which fires the picker handlers; they store the values in fields and call
 * calculate to refresh the texts and live tiles. The appNactena flag, set on Loaded, keeps those
 * restore-time events from writing back to settings. Two 30 ms timers fade grid1 in or out as the
 * pivot changes, and counted taps and swipes offer the full version in trial mode.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using System.Windows.Resources;
using Microsoft.Phone.Tasks;
using Microsoft.Phone.Marketplace;
using System.ComponentModel;
using System.IO.IsolatedStorage;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Input;
using System.Windows.Threading;

namespace SleepTimer
{
    public partial class MainPage : PhoneApplicationPage
    {
        /// <summary>
        /// Taps and pivot swipes counted since the last purchase prompt; it is reset to 0 each time
        /// the prompt is shown.
        /// </summary>
        int pocetKliku = 0;

        #region nabidka plne verze
        /// <summary>
        /// The count is checked after the increment, so starting from 0 the prompt appears when it
        /// reaches 5 in trial mode and then restarts from 0. Outside trial mode the counter only
        /// grows.
        /// </summary>
        private void PhoneApplicationPage_Tap(object sender, System.Windows.Input.GestureEventArgs e)
        {
            pocetKliku++;
            if (pocetKliku > 4 && App.IsTrial)
            {
                pocetKliku = 0;
                if (MessageBox.Show(AppResources.trialText,
                    AppResources.trialNadpis, MessageBoxButton.OKCancel) == MessageBoxResult.OK)
                {
                  
                    // otevře nakupni okno
                    MarketplaceDetailTask marketplaceDetailTask = new MarketplaceDetailTask();

                    // With no ContentIdentifier set, the task opens the detail page of the current
                    // application.
                    marketplaceDetailTask.ContentType = MarketplaceContentType.Applications;

                    marketplaceDetailTask.Show();

                }
            }

        }

        #endregion



        private void pivot1_ManipulationCompleted(object sender, System.Windows.Input.ManipulationCompletedEventArgs e)
        {
            // Swipes on the pivot count toward the same prompt; passing null works because the tap
            // handler never reads its event arguments.
            PhoneApplicationPage_Tap(this, null);
        }


        #region Deklarace

        /// <summary>
        /// Observable list that is bound to listPicker1 as its ItemsSource.
        /// </summary>
        public class DataListTimeToSleep : ObservableCollection<DataNodeTimeToSleep>
        {
        }

        /// <summary>
        /// One fall-asleep option: id is its position in the list and is the value persisted, while
        /// cas is the delay in minutes as text.
        /// </summary>
        public class DataNodeTimeToSleep
        {
            public string id { get; set; }
            public string cas { get; set; }


        }

        DataListTimeToSleep ListOfDataTimeToSleep = new DataListTimeToSleep();

        string TimeToSleep = "15";
        /// <summary>
        /// Wake-up time taken from timePicker1; it holds the default DateTime until the picker's
        /// value is first applied.
        /// </summary>
        DateTime WakeUpAt = new DateTime();
        IsolatedStorageSettings appSettings = IsolatedStorageSettings.ApplicationSettings;

        DispatcherTimer tmrPlus = new System.Windows.Threading.DispatcherTimer();
        DispatcherTimer tmrMinus = new System.Windows.Threading.DispatcherTimer();
        /// <summary>
        /// Current opacity of grid1, shared by both fade timers and stepped by 0.1 per tick between
        /// about 0.1 and 1.
        /// </summary>
        double statusBarOpacity = 1;

        /// <summary>
        /// Set on Loaded; until then the picker handlers only recalculate and do not write the
        /// values being restored back to settings.
        /// </summary>
        bool appNactena = false;

        #endregion

        #region Konstrukce
        // Konstruktor
        public MainPage()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(MainPage_Loaded);

            #region Time to sleep lists

            // clear any previous items
            listPicker1.ItemsSource = null;
            // The four options below must stay in this order, because the stored id is used
            // directly as SelectedIndex.
            ListOfDataTimeToSleep.Clear();

            // now add new items
            DataNodeTimeToSleep DataNodeTimeToSleepX = new DataNodeTimeToSleep();
            DataNodeTimeToSleepX.id = "0";
            DataNodeTimeToSleepX.cas = "5";
            ListOfDataTimeToSleep.Add(DataNodeTimeToSleepX);

            DataNodeTimeToSleep DataNodeTimeToSleepY = new DataNodeTimeToSleep();
            DataNodeTimeToSleepY.id = "1";
            DataNodeTimeToSleepY.cas = "15";
            ListOfDataTimeToSleep.Add(DataNodeTimeToSleepY);

            DataNodeTimeToSleep DataNodeTimeToSleepZ = new DataNodeTimeToSleep();
            DataNodeTimeToSleepZ.id = "2";
            DataNodeTimeToSleepZ.cas = "25";
            ListOfDataTimeToSleep.Add(DataNodeTimeToSleepZ);

            DataNodeTimeToSleep DataNodeTimeToSleepA = new DataNodeTimeToSleep();
            DataNodeTimeToSleepA.id = "3";
            DataNodeTimeToSleepA.cas = "35";
            ListOfDataTimeToSleep.Add(DataNodeTimeToSleepA);

            listPicker1.ItemsSource = ListOfDataTimeToSleep;

            #endregion

            // A 30 ms tick with a 0.1 opacity step makes a full fade take about ten ticks, roughly
            // 0.3 seconds.
            tmrPlus.Interval = TimeSpan.FromMilliseconds(30);
            tmrPlus.Tick += new EventHandler(OnTimerPlusTick);

            tmrMinus.Interval = TimeSpan.FromMilliseconds(30);
            tmrMinus.Tick += new EventHandler(OnTimerMinusTick);


            #region load last time to sleep which was set
            string lastTimeToSleep = "";
            try
            {
                // Reading a missing key throws, so the catch leaves lastTimeToSleep empty and the
                // default id 0 (5 minutes) is stored next.
                lastTimeToSleep = (string)appSettings["lastTimeToSleep"];
            }
            catch (Exception)
            {
            }
            if (lastTimeToSleep == "") appSettings.Add("lastTimeToSleep", "0");
          
            #region SelectItemsIndex
            // Setting the index raises SelectionChanged, which sets TimeToSleep and runs
            // calculate; appNactena is still false, so nothing is written back.
            listPicker1.SelectedIndex = Convert.ToInt16(appSettings["lastTimeToSleep"]);

            #endregion

            #endregion

            #region load last wakeUp time
            string lastWakeUpAt = "";
            try
            {
                lastWakeUpAt = (string)appSettings["lastWakeUpAt"];
            }
            catch (Exception)
            {
            }
            // Without a stored value the default wake-up is 07:00 today, saved as text in the
            // current culture's format and read back with Convert.ToDateTime.
            if (lastWakeUpAt == "") appSettings.Add("lastWakeUpAt", DateTime.Today.AddHours(7).ToString());

            #region select last wakeUp time
            try
            {
                // Assigning the value raises ValueChanged, which sets WakeUpAt and recalculates; a
                // stored string that cannot be parsed leaves the picker unchanged.
                timePicker1.Value = Convert.ToDateTime(appSettings["lastWakeUpAt"]);
            }
            catch
            {

            }
            #endregion

            #endregion


        }
        #endregion

        #region PartOfMainPage
        private void MainPage_Loaded(object sender, RoutedEventArgs e)
        {
            appNactena = true;
        }

        private void timePicker1_ValueChanged(object sender, DateTimeValueChangedEventArgs e)
        {
            try
            {
                // NewDateTime is nullable; reading Value of an empty selection throws, and the
                // catch skips the whole update.
                WakeUpAt = e.NewDateTime.Value;
                calculate();

                if (appNactena)
		        {
		    	// Stored as text, matching how the constructor reads it back.
		    	appSettings["lastWakeUpAt"] = WakeUpAt.ToString();
		        }
              

            }
            catch
            {

            }
        }

        private void listPicker1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                DataNodeTimeToSleep DataNodeTimeToSleep = (DataNodeTimeToSleep)listPicker1.SelectedItem;
                TimeToSleep = DataNodeTimeToSleep.cas;
                calculate();
                if (appNactena)
                {
                    // The id, not the minutes, is saved so the constructor can feed it back as
                    // SelectedIndex.
                    appSettings["lastTimeToSleep"] = DataNodeTimeToSleep.id;
                }
            }
            catch
            {

            }

        }

        /// <summary>
        /// Recomputes every text from TimeToSleep and WakeUpAt and pushes a summary to the live
        /// tiles. Sleep is counted in 1.5-hour steps after the fall-asleep delay: at 22:00 with 15
        /// minutes, textBlock4 through textBlock9 show 07:15, 05:45, 04:15, 02:45, 01:15 and 23:45.
        /// </summary>
        private void calculate()
        {
            textBlock4.Text = DateTime.Now.AddMinutes(Convert.ToDouble(TimeToSleep)).AddHours(9).ToString("t");
            textBlock5.Text = DateTime.Now.AddMinutes(Convert.ToDouble(TimeToSleep)).AddHours(7.5).ToString("t");
            textBlock6.Text = DateTime.Now.AddMinutes(Convert.ToDouble(TimeToSleep)).AddHours(6.0).ToString("t");
            textBlock7.Text = DateTime.Now.AddMinutes(Convert.ToDouble(TimeToSleep)).AddHours(4.5).ToString("t");
            textBlock8.Text = DateTime.Now.AddMinutes(Convert.ToDouble(TimeToSleep)).AddHours(3.0).ToString("t");
            textBlock9.Text = DateTime.Now.AddMinutes(Convert.ToDouble(TimeToSleep)).AddHours(1.5).ToString("t");
            // Bedtime for the chosen wake-up is counted backwards: waking at 07:00 with 15 minutes
            // gives 07:00 minus 15 minutes minus 7.5 hours, which is 23:15.
            textBlock2.Text = string.Format(AppResources.toWakeUp, WakeUpAt.ToString("t"), WakeUpAt.AddMinutes(Convert.ToDouble(TimeToSleep) * -1).AddHours(-7.5).ToString("t"));

            #region alternative times to sleep
            // The same backward step is applied for the other cycle counts; with a 07:00 wake-up
            // and 15 minutes these are 21:45, 00:45, 02:15, 03:45 and 05:15.
            textBlock3.Text = string.Format(AppResources.alternativeTimes,
                WakeUpAt.AddMinutes(Convert.ToDouble(TimeToSleep) * -1).AddHours(-9).ToString("t"),
                WakeUpAt.AddMinutes(Convert.ToDouble(TimeToSleep) * -1).AddHours(-6).ToString("t"),
                WakeUpAt.AddMinutes(Convert.ToDouble(TimeToSleep) * -1).AddHours(-4.5).ToString("t"),
                WakeUpAt.AddMinutes(Convert.ToDouble(TimeToSleep) * -1).AddHours(-3).ToString("t"),
                WakeUpAt.AddMinutes(Convert.ToDouble(TimeToSleep) * -1).AddHours(-1.5).ToString("t")
                );
            #endregion


            #region update tile
            // Each of the app's active tiles gets the same back title and content, refreshed on
            // every recalculation.
            IEnumerable<ShellTile> tiles = ShellTile.ActiveTiles;
            if (tiles != null)
            {
                foreach (ShellTile tile in tiles)
                {
                    // A separate try per tile keeps one failed update from stopping the rest.
                    try
                    {
                        StandardTileData tileData = new StandardTileData
                        {
                            BackTitle = string.Format(AppResources.toWakeUpTileBack, TimeToSleep),
                            BackContent =
                                string.Format(AppResources.toWakeUpTile,
                                WakeUpAt.ToString("t"),
                                WakeUpAt.AddMinutes(Convert.ToDouble(TimeToSleep) * -1).AddHours(-7.5).ToString("t"))
                        };
                        tile.Update(tileData);
                    }
                    catch (System.Exception)
                    {

                    }
                }
            }
            #endregion
        }
        #endregion


        #region timeMove
        /// <summary>
        /// Pivot items 0 and 1 fade grid1 in and any other item fades it out; starting one timer
        /// and stopping the other keeps the two fades from running at once.
        /// </summary>
        private void Pivot_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if(this.pivot1.SelectedIndex == 0 || this.pivot1.SelectedIndex == 1)
            {
                tmrPlus.Start();
                tmrMinus.Stop();
            }
            else
            {
                tmrPlus.Stop();
                tmrMinus.Start();
            }
            
        }

        /// <summary>
        /// Once opacity reaches 0.9 the timer stops, but that same tick still adds 0.1 if the value
        /// is below 1, so a fade-in from 0.1 ends near 1.0. Making grid1 visible first lets the
        /// rising opacity be seen.
        /// </summary>
        private void OnTimerPlusTick(object sender, EventArgs e)
        {
            tmrMinus.Stop();
          

            if (statusBarOpacity >= 0.9)
            {
                tmrPlus.Stop();
            }

            if (statusBarOpacity < 1)
            {
                grid1.Visibility = Visibility.Visible;
                statusBarOpacity = statusBarOpacity + 0.1;
            }

            grid1.Opacity = statusBarOpacity; 
        }

        /// <summary>
        /// Subtracts 0.1 while above 0.1, then collapses grid1 and stops at about 0.1, so the next
        /// fade-in starts from there. Floating-point steps keep the values only close to tenths.
        /// </summary>
        private void OnTimerMinusTick(object sender, EventArgs e)
        {
            tmrPlus.Stop();

            if (statusBarOpacity <= 0.1)
            {
                grid1.Visibility = Visibility.Collapsed;
                tmrMinus.Stop();
            }

            if (statusBarOpacity > 0.1)
            {
                statusBarOpacity = statusBarOpacity - 0.1;
            }

            grid1.Opacity = statusBarOpacity;            
        }
        #endregion

        #region clickOnOtherButtons
        private void HyperlinkButton_Click(object sender, RoutedEventArgs e)
        {
            // Opens the theory page inside the app.
            this.NavigationService.Navigate(new Uri("/Theory.xaml", UriKind.Relative));
        }

        private void button3_Click(object sender, RoutedEventArgs e)
        {
            MarketplaceSearchTask marketplaceSearchTask = new MarketplaceSearchTask();
            // Opens a marketplace search on a fixed term.
            marketplaceSearchTask.SearchTerms = "Sample Publisher";
            marketplaceSearchTask.Show();

        }

        private void hyperlinkButton1_Click(object sender, RoutedEventArgs e)
        {
            // Composes a feedback e-mail from a BackgroundWorker; the subject comes from resources
            // and the body is empty.
            BackgroundWorker bw = new BackgroundWorker();

            // define the event handlers
            bw.DoWork += (s, a) =>
            {
                EmailComposeTask emailComposeTask = new EmailComposeTask();

                emailComposeTask.To = "feedback@publisher.example";
                emailComposeTask.Body = "";
                emailComposeTask.Subject = AppResources.emailSubject;

                emailComposeTask.Show();
            };

            bw.RunWorkerAsync();
        }

        private void image1a_Tap(object sender, System.Windows.Input.GestureEventArgs e)
        {
            // Opens the website in the web browser, also from a BackgroundWorker.
            BackgroundWorker bw = new BackgroundWorker();

            // define the event handlers
            bw.DoWork += (s, a) =>
            {
                WebBrowserTask webBrowserTask = new WebBrowserTask();
                webBrowserTask.URL = "http://www.publisher.example";
                webBrowserTask.Show();
            };
            bw.RunWorkerAsync();
        }

        private void button2_Click(object sender, RoutedEventArgs e)
        {
            // Opens the store's review page for this app.
            MarketplaceReviewTask MarketplaceReviewTask = new MarketplaceReviewTask();
            MarketplaceReviewTask.Show();
            
        }
        #endregion

    }
}
