// Stand-in for the phone, with both apps installed: starts the app named on the command line as the
// phone does, prints its screen and takes a user's commands, one a line. See README.md.
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;

namespace Phone
{
    /// <summary>
    /// Imitates the phone's shell in the console. The command-line argument names an assembly, and
    /// a new instance of its App type is created on every start. Each input line is split into a
    /// verb and an argument. Tile commands act on the Start screen, and tap, hold, appbar and back
    /// act on the frame's current page. The screen is printed again after each line while the app
    /// runs. Every app action goes through Run, which hands an escaping exception to
    /// Application.UnhandledException and closes the app unless the exception is handled. A null
    /// _Frame marks the app as closed, so page commands are refused until a tile starts it again.
    /// </summary>
    internal static class Program
    {
        private static readonly Uri _StartPage = new Uri("/MainPage.xaml", UriKind.Relative);
        private static string _AppName;
        private static Type _AppType;
        private static PhoneApplicationFrame _Frame;

        private static int Main(string[] args)
        {
            _AppType = args.Length == 1 ? Type.GetType(args[0] + ".App, " + args[0], false) : null;
            if (_AppType == null)
            {
                Console.WriteLine("Usage: Phone PowerSwitch|Reset");
                return 2;
            }
            _AppName = args[0];
            Start(_StartPage);
            ShowScreen();

            string _Line;
            while ((_Line = Console.ReadLine()) != null && _Line.Trim() != "exit")
            {
                string[] _Words = _Line.Trim().Split(' ', 2);
                Command(_Words[0], _Words.Length > 1 ? _Words[1].Trim() : "");
                ShowScreen();
            }
            return 0;
        }

        private static void Command(string verb, string argument)
        {
            switch (verb)
            {
                case "tiles":
                    ShowTiles();
                    return;
                case "tile":
                    ShellTile _Tile = TileAt(argument);
                    if (_Tile != null)
                        Start(_Tile.NavigationUri.OriginalString == "/" ? _StartPage : _Tile.NavigationUri);
                    return;
                case "unpin":
                    if (argument == "1")
                        Console.WriteLine("Tile 1 is the app's own tile.");
                    else
                        TileAt(argument)?.Delete();
                    return;
                case "tap":
                case "hold":
                case "appbar":
                case "back":
                    if (_Frame == null)
                        Console.WriteLine("{0} is not running: start it with tile N.", _AppName);
                    else
                        PageCommand(verb, argument);
                    return;
                default:
                    Console.WriteLine("Commands: tap NAME, hold NAME, appbar N, back, tiles, tile N, unpin N, exit");
                    return;
            }
        }

        private static void PageCommand(string verb, string argument)
        {
            PhoneApplicationPage _Page = _Frame.Content;
            if (verb == "back")
            {
                if (_Frame.CanGoBack)
                    Run(_Frame.GoBack);
                else
                {
                    Run(() =>
                    {
                        PhoneApplicationService.Current.OnClosing();
                        Close(_AppName + " closed.");
                    });
                }
            }
            else if (verb == "appbar")
            {
                if (ItemAt(_Page.ApplicationBar?.Buttons, argument) is ApplicationBarIconButton _Button)
                    Run(_Button.OnClick);
                else
                    Console.WriteLine("No app bar button {0}.", argument);
            }
            else if (_Page.FindName(argument) is UIElement _Element)
                Run(verb == "tap" ? _Element.OnTap : _Element.OnHold);
            else
                Console.WriteLine("No element named {0} on this page.", argument);
        }

        /// <summary>
        /// Starts the app afresh: a new App, Launching, then the page that the uri names.
        /// </summary>
        private static void Start(Uri uri)
        {
            _Frame = null;
            Run(() =>
            {
                object _App = Activator.CreateInstance(_AppType);
                _Frame = (PhoneApplicationFrame)_App.GetType().GetProperty("RootFrame").GetValue(_App);
                PhoneApplicationService.Current.OnLaunching();
                _Frame.Navigate(uri);
            });
        }

        /// <summary>
        /// An exception out of the app goes to Application.UnhandledException; unless that handles it,
        /// the app closes.
        /// </summary>
        private static void Run(Action action)
        {
            try
            {
                action();
            }
            catch (Exception _Exception)
            {
                // Activator.CreateInstance and PropertyInfo.GetValue wrap what the app throws in a
                // TargetInvocationException, so the inner exception is taken to report the app's
                // own.
                Exception _Error = _Exception is TargetInvocationException && _Exception.InnerException != null ? _Exception.InnerException : _Exception;
                var _Args = new ApplicationUnhandledExceptionEventArgs(_Error, false);
                Application.Current?.OnUnhandledException(_Args);
                if (!_Args.Handled)
                    Close(String.Format("{0} closed on an unhandled {1}: {2}", _AppName, _Error.GetType().Name, _Error.Message));
            }
        }

        private static void Close(string message)
        {
            _Frame = null;
            Console.WriteLine(message);
            ShowTiles();
        }

        private static ShellTile TileAt(string number)
        {
            if (ItemAt(ShellTile.ActiveTiles.ToArray(), number) is ShellTile _Tile)
                return _Tile;
            Console.WriteLine("No tile {0}: see tiles.", number);
            return null;
        }

        /// <summary>
        /// Item N (from 1) of the list, or null for a bad number or no list.
        /// </summary>
        private static object ItemAt(IList items, string number)
        {
            int _Number;
            return items != null && int.TryParse(number, out _Number) && _Number >= 1 && _Number <= items.Count ? items[_Number - 1] : null;
        }

        private static void ShowTiles()
        {
            Console.WriteLine("Start screen:");
            int _Number = 0;
            foreach (ShellTile _Tile in ShellTile.ActiveTiles)
                Console.WriteLine("  tile {0}: {1}", ++_Number, _Number == 1 ? _AppName + " " + _Tile.NavigationUri : _Tile.ToString());
        }

        /// <summary>
        /// Each control and text of the page in XAML order, then the app bar's buttons.
        /// </summary>
        private static void ShowScreen()
        {
            if (_Frame == null || _Frame.Content == null)
                return;
            PhoneApplicationPage _Page = _Frame.Content;
            Console.WriteLine("== {0}: {1} ==", _AppName, _Page.GetType().Name);
            foreach (FrameworkElement _Element in _Page.Descendants())
            {
                string _Shows;
                if (_Element is TextBlock _TextBlock)
                    _Shows = _TextBlock.Text;
                else if (_Element is ToggleSwitch _Switch)
                    _Shows = _Switch.Header + (_Switch.IsChecked == true ? " [On]" : " [Off]");
                else if (_Element is CheckBox _CheckBox)
                    _Shows = (_CheckBox.IsChecked == true ? "[x] " : "[ ] ") + _CheckBox.Content;
                else if (_Element is ContentControl _Control)
                    _Shows = _Control.Content as string;
                else
                    continue;
                Console.WriteLine("  {0}{1}{2}", _Element.GetType().Name, _Element.Name == null ? "" : " " + _Element.Name, _Shows == null ? "" : ": " + _Shows);
            }
            int _Number = 0;
            foreach (ApplicationBarIconButton _Button in _Page.ApplicationBar?.Buttons ?? new ApplicationBarIconButton[0])
                Console.WriteLine("  appbar {0}: {1}", ++_Number, _Button.Text);
        }
    }
}
