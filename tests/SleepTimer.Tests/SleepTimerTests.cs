/*
 * Tests drive the SleepTimer app through Phone.Run with a scripted list of typed actions, then
 * check the printed text screens against AppResources strings and computed clock times. Each test
 * gets its own temporary folder for IsolatedStorageSettings, deleted in Dispose. Saved choices
 * therefore carry over between Run calls within one test but never leak into another. Helpers
 * split the output into screens and build the expected time and picker lines, formatted with the
 * current culture's short time pattern.
 */
using System.IO.IsolatedStorage;
using Microsoft.Phone.Marketplace;
using PhoneHost;
using SleepTimer;
using Xunit;

namespace SleepTimer.Tests
{
    // Each test starts the app as the phone host does and types the user's actions at it
    public class SleepTimerTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so each test gets a fresh empty folder.
        /// </summary>
        readonly string folder = Directory.CreateTempSubdirectory().FullName;

        public SleepTimerTests()
        {
            IsolatedStorageSettings.Folder = folder;
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        static string Run(params string[] actions)
        {
            var output = new StringWriter();
            // Actions become one line each; Phone.Run returns 0 when input runs out and also after
            // quit or a closing back.
            Assert.Equal(0, Phone.Run(new StringReader(string.Join("\n", actions)), output));
            return output.ToString().ReplaceLineEndings("\n");
        }

        static string[] Screens(string output)
        {
            // Every screen dump begins with "== Page ==", so element 0 is the start screen and
            // each later element follows one action. An action's own output lines, such as a
            // launched task, land at the end of the screen before it.
            return output.Split("== ", StringSplitOptions.RemoveEmptyEntries);
        }

        static string Time(int hours, int minutes)
        {
            // Builds the expected short-time text for a time of day. For example, Time(22, 55)
            // formats today at 22:55 with "t".
            return DateTime.Today.AddHours(hours).AddMinutes(minutes).ToString("t");
        }

        static string Minutes(int minutes)
        {
            // Expected render of the minutes picker, for example "listPicker1: <timeINeed>: 25
            // <minutes>". In these tests, index 0 gives 5 minutes, index 2 gives 25 and index 3
            // gives 35.
            return "listPicker1: " + AppResources.timeINeed + ": " + minutes + " " + AppResources.minutes;
        }

        // Each label of the "now" item followed by now + minutes to fall asleep + its hours
        static void AssertNowTimes(Func<string> run, int minutes)
        {
            // The clock can pass a minute boundary during the run, so each expected time is
            // accepted from either the time before or the time after it.
            DateTime before = DateTime.Now;
            string screen = run();
            DateTime after = DateTime.Now;
            string[] labels = { AppResources.hours9, AppResources.hours75, AppResources.hours6, AppResources.hours45, AppResources.hours3, AppResources.hours15 };
            // These are the wake-up offsets paired with the labels above, in steps of 1.5 hours.
            double[] hours = { 9, 7.5, 6, 4.5, 3, 1.5 };
            for (int i = 0; i < labels.Length; i++)
            {
                // The time must sit on the line right after its label; for example, at 22:00 with
                // 5 minutes, the 7.5-hour label is followed by 05:35.
                Assert.True(screen.Contains(labels[i] + "\n" + before.AddMinutes(minutes).AddHours(hours[i]).ToString("t") + "\n")
                    || screen.Contains(labels[i] + "\n" + after.AddMinutes(minutes).AddHours(hours[i]).ToString("t") + "\n"), labels[i]);
            }
        }

        [Fact]
        public void StartShowsMainPage()
        {
            string screen = Run();
            Assert.StartsWith("== MainPage ==\n" + AppResources.nazevApp + "\n", screen);
            Assert.Contains("pivot1: [" + AppResources.now + "]  " + AppResources.morning + "  " + AppResources.about + "\n", screen);
            Assert.Contains(AppResources.timeINeed, screen);
        }

        [Fact]
        public void NowGivesWakeUpTimesAfterFiveMinutes()
        {
            AssertNowTimes(() => Run(), 5);
        }

        [Fact]
        public void PickedMinutesMoveEveryTime()
        {
            AssertNowTimes(() => Screens(Run("select listPicker1 2")).Last(), 25);
        }

        [Fact]
        public void WakeUpTimeGivesTheBedtimes()
        {
            // The minutes picker stays at index 0 (5 minutes). So 06:30 minus 7.5 hours minus 5
            // minutes gives 22:55, and the alternatives follow from 9, 6, 4.5, 3 and 1.5 hours:
            // 21:25, 00:25, 01:55, 03:25 and 04:55.
            string screen = Screens(Run("select pivot1 1", "set timePicker1 06:30")).Last();
            Assert.Contains(string.Format(AppResources.toWakeUp, Time(6, 30), Time(22, 55)), screen);
            Assert.Contains(string.Format(AppResources.alternativeTimes, Time(21, 25), Time(0, 25), Time(1, 55), Time(3, 25), Time(4, 55)), screen);
        }

        [Fact]
        public void ChoicesComeBackAtTheNextStart()
        {
            string first = Run("select pivot1 1", "select listPicker1 2", "set timePicker1 06:30");
            // Screens[0] is the start screen, before any choice, and shows the default 5 minutes.
            // Screens[1], after switching to the morning item, shows the default wake-up time of
            // 07:00.
            Assert.Contains(Minutes(5), Screens(first)[0]);
            Assert.Contains("timePicker1: " + Time(7, 0), Screens(first)[1]);
            // This second start reads the same settings folder, so the choices made in the first
            // run should come back.
            string second = Run("select pivot1 1");
            Assert.Contains(Minutes(25), second);
            Assert.Contains("timePicker1: " + Time(6, 30), second);
        }

        [Fact]
        public void SavedWakeUpTimeThatIsNoDateStillStarts()
        {
            // The settings file is placed under a subfolder named after the app, as Phone.Run
            // loads the settings for the app assembly's name. Its values are not usable, and the
            // app must fall back to 5 minutes.
            Directory.CreateDirectory(Path.Combine(folder, "SleepTimer"));
            File.WriteAllText(Path.Combine(folder, "SleepTimer", "settings.json"), "{\"lastTimeToSleep\":\"0\",\"lastWakeUpAt\":\"no date\"}");
            AssertNowTimes(() => Run(), 5);
        }

        [Fact]
        public void TileShowsTheLastCalculation()
        {
            // After one plain start, the tile reflects 5 minutes and a 07:00 wake-up: 07:00 minus
            // 7.5 hours minus 5 minutes gives 23:25.
            Assert.Contains("tile back: " + string.Format(AppResources.toWakeUpTileBack, 5) + " | " + string.Format(AppResources.toWakeUpTile, Time(7, 0), Time(23, 25)), Run("tiles"));
        }

        [Fact]
        public void BarFadesOutOnAboutAndBackOnNow()
        {
            string[] screens = Screens(Run("select pivot1 2", "select pivot1 0"));
            // Screens[1] follows the switch to the about item, where the picker is collapsed and
            // so not rendered. Screens[2] is back on the now item.
            Assert.DoesNotContain("listPicker1:", screens[1]);
            Assert.Contains(Minutes(5), screens[2]);
        }

        [Fact]
        public void FifthTapOffersTheFullVersion()
        {
            string output = Run("tap", "tap", "tap", "tap", "tap", "ok");
            Assert.Contains(AppResources.trialNadpis + ": " + AppResources.trialText, output);
            Assert.Contains("MarketplaceDetailTask ContentType=Applications\n", output);
        }

        [Fact]
        public void CancelOpensNothingAndTheCountStartsAgain()
        {
            string output = Run("tap", "tap", "tap", "tap", "tap", "cancel", "tap", "tap", "tap", "tap");
            // Splitting on the dialog text yields two parts only if it appeared once. The four
            // taps after cancel stay short of a fifth tap.
            Assert.Equal(2, output.Split(AppResources.trialNadpis + ":").Length);
            Assert.DoesNotContain("MarketplaceDetailTask", output);
        }

        [Fact]
        public void SwipesCountAsTaps()
        {
            Assert.Contains("MarketplaceDetailTask", Run("swipe", "swipe", "swipe", "swipe", "swipe", "ok"));
        }

        [Fact]
        public void FullVersionNeverAsks()
        {
            // This is static state shared by every run in the process, so it is reset in finally
            // to keep the other tests on the trial.
            LicenseInformation.Bought = true;
            try
            {
                Assert.DoesNotContain(AppResources.trialNadpis, Run("tap", "tap", "tap", "tap", "tap", "ok"));
            }
            finally
            {
                LicenseInformation.Bought = false;
            }
        }

        [Fact]
        public void TheoryOpensTheWikipediaLinkAndGoesBack()
        {
            // Screens[2] is the Theory page after the first click. The Wikipedia click's task line
            // is written before the next dump, so it ends that screen. Back then returns to
            // MainPage.
            string[] screens = Screens(Run("select pivot1 2", "click " + AppResources.readTheTheory, "click Wikipedia", "back"));
            Assert.StartsWith("Theory ==", screens[2]);
            Assert.Contains(AppResources.whenDoYou, screens[2]);
            Assert.EndsWith("WebBrowserTask Uri=http://en.m.wikipedia.org/wiki/Sleep\n", screens[2]);
            Assert.StartsWith("MainPage ==", screens.Last());
        }

        [Fact]
        public void ContactComposesTheEmail()
        {
            Assert.Contains("EmailComposeTask To=feedback@publisher.example Subject=" + AppResources.emailSubject + " Body=\n", Run("click hyperlinkButton1"));
        }

        [Fact]
        public void PublisherImageOpensTheSite()
        {
            Assert.Contains("WebBrowserTask URL=http://www.publisher.example\n", Run("tap image1a"));
        }

        [Fact]
        public void OtherAppsSearchesTheStore()
        {
            Assert.Contains("MarketplaceSearchTask SearchTerms=Sample Publisher\n", Run("click button3"));
        }

        [Fact]
        public void RateTheAppOpensTheReview()
        {
            Assert.Contains("MarketplaceReviewTask\n", Run("click button2"));
        }

        [Fact]
        public void EveryBoundTextShowsItsString()
        {
            // The output holds every screen from start through the Theory page, so strings from
            // the now, about and theory views are all present.
            string output = Run("select pivot1 2", "click " + AppResources.readTheTheory);
            foreach (string text in new[] { AppResources.nazevApp, AppResources.hours9, AppResources.hours75, AppResources.hours6, AppResources.hours45,
                AppResources.hours3, AppResources.hours15, AppResources.minutes, AppResources.timeINeed, AppResources.ifYouHead, AppResources.readTheTheory,
                AppResources.moreCan, AppResources.contactMe, AppResources.otherApps, AppResources.rateTheApp, AppResources.theory,
                AppResources.sleepIsDivided, AppResources.bestPractise, AppResources.whenDoYou })
            {
                Assert.Contains(text, output);
            }
        }

        [Fact]
        public void BackOnTheFirstPageClosesAndSaves()
        {
            // Back on the first page makes Do return false, so the loop ends and the app closes
            // before the third action. The next start therefore shows index 3 (35 minutes) rather
            // than 5.
            Run("select listPicker1 3", "back", "select listPicker1 0");
            Assert.Contains(Minutes(35), Run());
        }
    }
}
