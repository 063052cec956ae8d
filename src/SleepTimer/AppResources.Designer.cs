namespace SleepTimer {
    /// <summary>
    ///   Třída prostředků strongly-typed pro vyhledávání lokalizovaných řetězců atd.
    /// </summary>
    // Tato třída byla automaticky generována pomocí modulu StronglyTypedResourceBuilder
    // dodaného z aplikace ResGen.
    // Změnou položky ("variace") pracujte spolu s modulem StronglyTypedResourceBuilder
    // nebo jej restartujte pomocí nástroje ResGen s příchozím nastavením souboru .resx.
    // Snížení počtu klonování akcí přidání nebo odstranění členů v tomto souboru.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class AppResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal AppResources() {
        }
        
        /// <summary>
        ///   Vrací mezipaměti ResourceManager použitý touto třídou.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("SleepTimer.AppResources", typeof(AppResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Používá toto silně typovanou třídu prostředků lze právo pro všechny vyhledávání prostředků
        ///   pomocí aktuálního vlákna CurrentUICulture vlastnost.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string about {
            get {
                return ResourceManager.GetString("about", resourceCulture);
            }
        }
        
        public static string aGoodNight {
            get {
                return ResourceManager.GetString("aGoodNight", resourceCulture);
            }
        }
        
        public static string alternativeTimes {
            get {
                return ResourceManager.GetString("alternativeTimes", resourceCulture);
            }
        }
        
        public static string bestPractise {
            get {
                return ResourceManager.GetString("bestPractise", resourceCulture);
            }
        }
        
        public static string contactMe {
            get {
                return ResourceManager.GetString("contactMe", resourceCulture);
            }
        }
        
        public static string emailSubject {
            get {
                return ResourceManager.GetString("emailSubject", resourceCulture);
            }
        }
        
        public static string hours15 {
            get {
                return ResourceManager.GetString("hours15", resourceCulture);
            }
        }
        
        public static string hours3 {
            get {
                return ResourceManager.GetString("hours3", resourceCulture);
            }
        }
        
        public static string hours45 {
            get {
                return ResourceManager.GetString("hours45", resourceCulture);
            }
        }
        
        public static string hours6 {
            get {
                return ResourceManager.GetString("hours6", resourceCulture);
            }
        }
        
        public static string hours75 {
            get {
                return ResourceManager.GetString("hours75", resourceCulture);
            }
        }
        
        public static string hours9 {
            get {
                return ResourceManager.GetString("hours9", resourceCulture);
            }
        }
        
        public static string ifYouHead {
            get {
                return ResourceManager.GetString("ifYouHead", resourceCulture);
            }
        }
        
        public static string minutes {
            get {
                return ResourceManager.GetString("minutes", resourceCulture);
            }
        }
        
        public static string more {
            get {
                return ResourceManager.GetString("more", resourceCulture);
            }
        }
        
        public static string moreCan {
            get {
                return ResourceManager.GetString("moreCan", resourceCulture);
            }
        }
        
        public static string morning {
            get {
                return ResourceManager.GetString("morning", resourceCulture);
            }
        }
        
        public static string nazevApp {
            get {
                return ResourceManager.GetString("nazevApp", resourceCulture);
            }
        }
        
        public static string now {
            get {
                return ResourceManager.GetString("now", resourceCulture);
            }
        }
        
        public static string otherApps {
            get {
                return ResourceManager.GetString("otherApps", resourceCulture);
            }
        }
        
        public static string rateTheApp {
            get {
                return ResourceManager.GetString("rateTheApp", resourceCulture);
            }
        }
        
        public static string readTheTheory {
            get {
                return ResourceManager.GetString("readTheTheory", resourceCulture);
            }
        }
        
        public static string sleepIsDivided {
            get {
                return ResourceManager.GetString("sleepIsDivided", resourceCulture);
            }
        }
        
        public static string theory {
            get {
                return ResourceManager.GetString("theory", resourceCulture);
            }
        }
        
        public static string thereIsHuge {
            get {
                return ResourceManager.GetString("thereIsHuge", resourceCulture);
            }
        }
        
        public static string timeINeed {
            get {
                return ResourceManager.GetString("timeINeed", resourceCulture);
            }
        }
        
        public static string toWakeUp {
            get {
                return ResourceManager.GetString("toWakeUp", resourceCulture);
            }
        }
        
        public static string toWakeUpTile {
            get {
                return ResourceManager.GetString("toWakeUpTile", resourceCulture);
            }
        }
        
        public static string toWakeUpTileBack {
            get {
                return ResourceManager.GetString("toWakeUpTileBack", resourceCulture);
            }
        }
        
        public static string trialNadpis {
            get {
                return ResourceManager.GetString("trialNadpis", resourceCulture);
            }
        }
        
        public static string trialText {
            get {
                return ResourceManager.GetString("trialText", resourceCulture);
            }
        }
        
        public static string usingSleepTimer {
            get {
                return ResourceManager.GetString("usingSleepTimer", resourceCulture);
            }
        }
        
        public static string version {
            get {
                return ResourceManager.GetString("version", resourceCulture);
            }
        }
        
        public static string wakingUp {
            get {
                return ResourceManager.GetString("wakingUp", resourceCulture);
            }
        }
        
        public static string whenDoYou {
            get {
                return ResourceManager.GetString("whenDoYou", resourceCulture);
            }
        }
    }
}
