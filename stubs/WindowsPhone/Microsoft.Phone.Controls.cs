// Stand-in for the phone's pages and frame and the toolkit's ToggleSwitch (Microsoft.Phone.Controls):
// only what the apps, their XAML and stubs/Phone use. See README.md.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Navigation;
using System.Xml.Linq;
using Microsoft.Phone.Shell;

namespace Microsoft.Phone.Controls
{
    public enum SupportedPageOrientation
    {
        Portrait,
    }

    [ContentProperty("Content")]
    public class PhoneApplicationPage : FrameworkElement
    {
        public UIElement Content { get; set; }

        public ApplicationBar ApplicationBar { get; set; }

        public SupportedPageOrientation SupportedOrientations { get; set; }

        public NavigationService NavigationService { get; internal set; }

        public NavigationContext NavigationContext { get; } = new NavigationContext();

        protected internal virtual void OnNavigatedTo(NavigationEventArgs e)
        {
        }
    }

    public class PhoneApplicationFrame : UIElement
    {
        private readonly Stack<PhoneApplicationPage> _BackStack = new Stack<PhoneApplicationPage>();
        private readonly NavigationService _NavigationService;

        public PhoneApplicationFrame()
        {
            _NavigationService = new NavigationService(this);
        }

        /// <summary>
        /// The page on the screen.
        /// </summary>
        public PhoneApplicationPage Content { get; private set; }

        public bool CanGoBack
        {
            get { return _BackStack.Count > 0; }
        }

        public event EventHandler<NavigationEventArgs> Navigated;

        public event EventHandler<NavigationFailedEventArgs> NavigationFailed;

        /// <summary>
        /// Creates the page class that the x:Class of the XAML file named by the uri gives, with the
        /// uri's query in its NavigationContext, and shows it.
        /// </summary>
        public bool Navigate(Uri source)
        {
            string[] _Parts = source.OriginalString.Split('?', 2);
            Assembly _App = Application.Current.GetType().Assembly;
            XElement _Xaml = XamlLoader.Read(_App, _Parts[0].TrimStart('/'));
            if (_Xaml == null)
            {
                var _Failed = new NavigationFailedEventArgs(new ArgumentException("No page " + _Parts[0]));
                NavigationFailed?.Invoke(this, _Failed);
                if (!_Failed.Handled)
                    throw _Failed.Exception;
                return false;
            }

            var _Page = (PhoneApplicationPage)Activator.CreateInstance(_App.GetType((string)_Xaml.Attribute(XamlLoader.X + "Class"), true));
            _Page.NavigationService = _NavigationService;
            foreach (string _Pair in _Parts.Length > 1 ? _Parts[1].Split('&') : new string[0])
            {
                string[] _KeyValue = _Pair.Split('=', 2);
                _Page.NavigationContext.QueryString[Uri.UnescapeDataString(_KeyValue[0])] = _KeyValue.Length > 1 ? Uri.UnescapeDataString(_KeyValue[1]) : "";
            }
            if (Content != null)
                _BackStack.Push(Content);
            Show(_Page, NavigationMode.New);
            return true;
        }

        /// <summary>
        /// As on the phone, a page with no page behind it can't go back.
        /// </summary>
        public void GoBack()
        {
            if (!CanGoBack)
                throw new InvalidOperationException("There is no page to go back to.");
            Show(_BackStack.Pop(), NavigationMode.Back);
        }

        private void Show(PhoneApplicationPage page, NavigationMode mode)
        {
            Content = page;
            var _Args = new NavigationEventArgs(mode);
            Navigated?.Invoke(this, _Args);
            page.OnNavigatedTo(_Args);
        }
    }

    /// <summary>
    /// The toolkit's on/off switch.
    /// </summary>
    public class ToggleSwitch : ContentControl
    {
        private bool? _IsChecked = false;

        public object Header { get; set; }

        /// <summary>
        /// Raises Checked or Unchecked whenever the value changes, by a tap or from code.
        /// </summary>
        public bool? IsChecked
        {
            get { return _IsChecked; }
            set
            {
                if (_IsChecked == value)
                    return;
                _IsChecked = value;
                (value == true ? Checked : Unchecked)?.Invoke(this, new RoutedEventArgs());
            }
        }

        public event EventHandler<RoutedEventArgs> Checked;

        public event EventHandler<RoutedEventArgs> Unchecked;

        internal override void OnTap()
        {
            base.OnTap();
            IsChecked = IsChecked != true;
        }
    }
}
