using System.Diagnostics;
using System.Resources;
using System.Windows;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Marketplace;
using Microsoft.Phone.Shell;
using System.Windows.Navigation;
using System.Windows.Threading;

namespace SleepTimer
{
    public partial class App : Application
    {
        /// <summary>
        /// Set by DetermineIsTrail on every launch and activation; MainPage reads it to decide
        /// whether the purchase prompt can appear. It is false until the first check runs.
        /// </summary>
        public static bool IsTrial { get; private set; }  

        /// <summary>
        /// Poskytuje snadný přístup k cestám rámci Frame warp.
        /// </summary>
        /// <returns>Objekt PhoneApplicationFrame cesty udeřil.</returns>
        public PhoneApplicationFrame RootFrame { get; private set; }

        /// <summary>
        /// Konstruktor objektu singleton aplikace.  To je první řádek spustitelného 
        /// kódu, a je logicky rovnocenné Main() nebo WinMain().
        /// </summary>
        public App()
        {
            // Globální popisovač pro nechycené výjimky v aplikaci.
            UnhandledException += Application_UnhandledException;

            // Inicializace Silverlight.
            InitializeComponent();

            // Fáze inicializace telefonní aplikace.
            InitializePhoneApplication();

            // Zobrazí grafiky při ladění profilu.
            if (Debugger.IsAttached)
            {
                // Zobrazit čítač snímkové frekvence aktuální.
                Application.Current.Host.Settings.EnableFrameRateCounter = true;

                // Zakázat uživatelské nečinnosti zjišťování předávky pomocí pozastavení režim SL.
                PhoneApplicationService.Current.UserIdleDetectionMode = IdleDetectionMode.Disabled;
            }

        }

        // Sem patří kód, který se provede při spuštění aplikace (například Start)
        // Tento kód nebude provedeny při opakovaném aktivaci aplikace
        private void Application_Launching(object sender, LaunchingEventArgs e)
        {

            // Static state starts empty in a new process, so the trial flag has to be read here
            // before any page uses it.
            DetermineIsTrail();
        }

        // Sem patří kód, který se provede při aktivaci aplikace (převedena do popředí)
        // Tento kód nebude provedeny při prvním spuštění aplikace
        private void Application_Activated(object sender, ActivatedEventArgs e)
        {
            // Static values can be lost while the app is in the background, so the flag is read
            // again each time the app comes back.
            DetermineIsTrail();
        }

        // Sem patří kód, který se provede při deaktivaci aplikace (odeslána na pozadí)
        // Kód se nepřednese při ukončení aplikace
        private void Application_Deactivated(object sender, DeactivatedEventArgs e)
        {

        }

        // Sem patří kód, který se provede při ukončení aplikace (například při stisku tlačítka Zpět)
        // Kód se neprovádí při deaktivaci aplikace
        private void Application_Closing(object sender, ClosingEventArgs e)
        {

        }

        // Provést navigace-obsluha chyba six.
        private void RootFrame_NavigationFailed(object sender, NavigationFailedEventArgs e)
        {
            // Without a debugger attached the failure is ignored here and nothing else happens.
            if (Debugger.IsAttached)
            {
                // Navigace stránky se nepodařilo; stisknout pro přerušení debuggeru.
                Debugger.Break();
            }
        }

        // Kód se provede na nezpracovanou chybu ve skriptu six.
        private void Application_UnhandledException(object sender, ApplicationUnhandledExceptionEventArgs e)
        {
            // e.Handled is left false, so the runtime's default handling still applies after the
            // break.
            if (Debugger.IsAttached)
            {
                // Vyskytl se neošetřený chybu; drž stiskem pro ladění.
                Debugger.Break();
            }
        }

        /// <summary>
        /// Reads the license state fresh on each call; nothing is cached apart from IsTrial.
        /// </summary>
        private void DetermineIsTrail()
        {  

            LicenseInformation licenseInformation = new LicenseInformation();  
            IsTrial = licenseInformation.IsTrial();  

        }
 

        #region Aplikace pro mobilní zásady spouštění

        // Indikovat pokud telefon aplikaci byl inicializován.
        // Použití pro tvrdé ochranu proti více inicializaci.
        private bool phoneApplicationInitialized = false;

        // Nepřidávejte kód do této metody.
        private void InitializePhoneApplication()
        {
            // Makes repeated calls do nothing, so the frame is not rebuilt and its handlers are
            // not attached twice.
            if (phoneApplicationInitialized)
                return;

            // Vytvoření rámce, ale ještě nepřiřadí RootVisual, která umožňuje dokud nebude připraven k vykreslení.
            RootFrame = new TransitionFrame();
            // RootVisual is assigned only after the first navigation completes, so the frame is
            // not drawn before a page is ready. The handler removes itself after that first run.
            RootFrame.Navigated += CompleteInitializePhoneApplication;

            // Zpracování chyby navigace.
            RootFrame.NavigationFailed += RootFrame_NavigationFailed;

            // Zajištění, že nedojde více inicializaci
            phoneApplicationInitialized = true;
        }

        // Nepřidávejte kód do této metody.
        private void CompleteInitializePhoneApplication(object sender, NavigationEventArgs e)
        {
            // Nastavení stránky SL dokončí inicializaci a není třeba dále RootVisual změn.
            if (RootVisual != RootFrame)
                RootVisual = RootFrame;

            // Zrušení závazků obslužné rutiny, protože je potřeba pouze jednou.
            RootFrame.Navigated -= CompleteInitializePhoneApplication;
        }
        #endregion
    }

}
