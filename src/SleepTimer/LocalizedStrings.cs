namespace SleepTimer
{
    /// <summary>
    /// Poskytuje přístup k řetězcové prostředky.
    /// </summary>
    public class LocalizedStrings
    {
        /// <summary>
        /// One static instance is shared by every LocalizedStrings object, so all XAML bindings
        /// read from the same resources.
        /// </summary>
        private static AppResources localizedResources = new AppResources();
        public LocalizedStrings()
        {
        }

        public AppResources LocalizedResources { get { return localizedResources; } }
    }
}
