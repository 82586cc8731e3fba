// Stand-in for the phone's page navigation (System.Windows.Navigation): only what the apps use. See
// README.md.
using System;
using System.Collections.Generic;
using Microsoft.Phone.Controls;

namespace System.Windows.Navigation
{
    /// <summary>
    /// Forwards each call to the frame that created it, so a page and its frame share one back
    /// stack.
    /// </summary>
    public sealed class NavigationService
    {
        private readonly PhoneApplicationFrame _Frame;

        internal NavigationService(PhoneApplicationFrame frame)
        {
            _Frame = frame;
        }

        public bool Navigate(Uri source)
        {
            return _Frame.Navigate(source);
        }

        public bool CanGoBack
        {
            get { return _Frame.CanGoBack; }
        }

        public void GoBack()
        {
            _Frame.GoBack();
        }
    }

    public sealed class NavigationContext
    {
        public IDictionary<string, string> QueryString { get; } = new Dictionary<string, string>();
    }

    /// <summary>
    /// Silverlight's NavigationMode also has Forward and Refresh.
    /// </summary>
    public enum NavigationMode
    {
        New,
        Back,
    }

    public class NavigationEventArgs : EventArgs
    {
        internal NavigationEventArgs(NavigationMode navigationMode)
        {
            NavigationMode = navigationMode;
        }

        public NavigationMode NavigationMode { get; }
    }

    public class NavigationFailedEventArgs : EventArgs
    {
        internal NavigationFailedEventArgs(Exception exception)
        {
            Exception = exception;
        }

        public Exception Exception { get; }

        public bool Handled { get; set; }
    }
}
