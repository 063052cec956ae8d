/*
 * Code-behind of the theory page, whose only behavior is a link that opens the Wikipedia article
 * on sleep in the phone's web browser.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using System.Windows.Resources;
using Microsoft.Phone.Tasks;

namespace SleepTimer
{
    public partial class Theory : PhoneApplicationPage
    {
        // Konstruktor
        public Theory()
        {
            InitializeComponent();
        }

        private void HyperlinkButton_Click(object sender, RoutedEventArgs e)
        {
            WebBrowserTask webBrowserTask = new WebBrowserTask();
            // An absolute Uri is required because the target is an external web page.
            webBrowserTask.Uri = new Uri("http://en.m.wikipedia.org/wiki/Sleep", UriKind.Absolute);
            webBrowserTask.Show();
        }
    }
}
