// Stand-in for the phone's Silverlight runtime (System.Windows): only what the apps, their XAML and
// stubs/Phone use. See README.md.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Markup;

namespace System.Windows
{
    /// <summary>
    /// Silverlight's runtime, cut down to what the apps call: XAML loading from embedded resources,
    /// reporting of unhandled exceptions, and message boxes shown on the console.
    /// </summary>
    public class Application
    {
        public Application()
        {
            Current = this;
        }

        public static Application Current { get; private set; }

        public SilverlightHost Host { get; } = new SilverlightHost();

        public UIElement RootVisual { get; set; }

        public IList ApplicationLifetimeObjects { get; } = new List<object>();

        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        internal void OnUnhandledException(ApplicationUnhandledExceptionEventArgs e)
        {
            UnhandledException?.Invoke(this, e);
        }

        /// <summary>
        /// Reads the XAML file that "/Assembly;component/File.xaml" names from that assembly's
        /// embedded resources and fills <paramref name="component"/> from it.
        /// </summary>
        public static void LoadComponent(object component, Uri resourceLocator)
        {
            string[] _Parts = resourceLocator.OriginalString.TrimStart('/').Split(";component/");
            XamlLoader.Load(component, XamlLoader.Read(Assembly.Load(_Parts[0]), _Parts[1]));
        }
    }

    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
        public ApplicationUnhandledExceptionEventArgs(Exception ex, bool handled)
        {
            ExceptionObject = ex;
            Handled = handled;
        }

        public Exception ExceptionObject { get; }

        public bool Handled { get; set; }
    }

    public class UIElement
    {
        public event EventHandler<GestureEventArgs> Tap;

        public event EventHandler<GestureEventArgs> Hold;

        /// <summary>
        /// Only this element's handlers run; on the phone, Tap and Hold bubble up to parent
        /// elements.
        /// </summary>
        internal virtual void OnTap()
        {
            Tap?.Invoke(this, new GestureEventArgs());
        }

        internal void OnHold()
        {
            Hold?.Invoke(this, new GestureEventArgs());
        }
    }

    public class FrameworkElement : UIElement
    {
        public string Name { get; set; }

        public object FindName(string name)
        {
            return Descendants().FirstOrDefault(x => x.Name == name);
        }

        /// <summary>
        /// The elements inside this one, in XAML order, found through each one's content property.
        /// </summary>
        internal IEnumerable<FrameworkElement> Descendants()
        {
            object _Content = XamlLoader.ContentProperty(this)?.GetValue(this);
            foreach (object _Child in _Content as IEnumerable<object> ?? new[] { _Content })
            {
                if (_Child is FrameworkElement _Element)
                {
                    yield return _Element;
                    foreach (FrameworkElement _Inner in _Element.Descendants())
                        yield return _Inner;
                }
            }
        }
    }

    public class RoutedEventArgs : EventArgs
    {
    }

    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);

    public enum MessageBoxButton
    {
        OK,
        OKCancel,
    }

    /// <summary>
    /// OK is 0 here; in Silverlight, None is 0, OK is 1 and Cancel is 2.
    /// </summary>
    public enum MessageBoxResult
    {
        OK,
        Cancel,
    }

    /// <summary>
    /// The phone's prompt: shown on standard output, answered by one line of standard input.
    /// </summary>
    public static class MessageBox
    {
        public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button)
        {
            Console.WriteLine("MessageBox [{0}] {1} ({2})", caption, messageBoxText, button == MessageBoxButton.OK ? "OK" : "OK/Cancel");
            while (true)
            {
                string _Answer = Console.ReadLine()?.Trim();
                // End of input answers as the Back key does.
                if (_Answer == null || _Answer.Equals("Cancel", StringComparison.OrdinalIgnoreCase))
                    return MessageBoxResult.Cancel;
                if (_Answer.Equals("OK", StringComparison.OrdinalIgnoreCase))
                    return MessageBoxResult.OK;
                Console.WriteLine("Answer OK or Cancel.");
            }
        }
    }
}

namespace System.Windows.Input
{
    public class GestureEventArgs : RoutedEventArgs
    {
    }
}

namespace System.Windows.Interop
{
    public class SilverlightHost
    {
        public Settings Settings { get; } = new Settings();
    }

    public class Settings
    {
        /// <summary>
        /// The value is only stored; no frame-rate counter is drawn.
        /// </summary>
        public bool EnableFrameRateCounter { get; set; }
    }
}
