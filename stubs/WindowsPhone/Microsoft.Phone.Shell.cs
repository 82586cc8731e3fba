// Stand-in for the phone's shell (Microsoft.Phone.Shell): Start-screen tiles, the app bar and the
// application service; only what the apps, their XAML and stubs/Phone use. See README.md.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Markup;

namespace Microsoft.Phone.Shell
{
    public class StandardTileData
    {
        public string Title { get; set; }

        public Uri BackgroundImage { get; set; }
    }

    /// <summary>
    /// A tile of this app on the Start screen. The first is always the app's own tile, pinned or not.
    /// </summary>
    public sealed class ShellTile
    {
        private static readonly List<ShellTile> _Tiles = new List<ShellTile> { new ShellTile(new Uri("/", UriKind.Relative), new StandardTileData()) };

        private ShellTile(Uri navigationUri, StandardTileData data)
        {
            NavigationUri = navigationUri;
            Data = data;
        }

        public static IEnumerable<ShellTile> ActiveTiles
        {
            get { return _Tiles.ToArray(); }
        }

        public Uri NavigationUri { get; }

        internal StandardTileData Data { get; }

        /// <summary>
        /// As on the phone, a second tile with the same uri is refused.
        /// </summary>
        public static void Create(Uri navigationUri, StandardTileData initialData)
        {
            if (_Tiles.Exists(x => x.NavigationUri == navigationUri))
                throw new InvalidOperationException("A tile with this uri is already pinned.");
            var _Tile = new ShellTile(navigationUri, initialData);
            _Tiles.Add(_Tile);
            Console.WriteLine("Start: pinned {0}", _Tile);
        }

        public void Delete()
        {
            _Tiles.Remove(this);
            Console.WriteLine("Start: removed {0}", this);
        }

        public override string ToString()
        {
            return String.Format("{0} \"{1}\" {2}", NavigationUri, Data.Title, Data.BackgroundImage);
        }
    }

    [ContentProperty("Buttons")]
    public class ApplicationBar
    {
        public IList Buttons { get; } = new List<object>();
    }

    public class ApplicationBarIconButton
    {
        public string Text { get; set; }

        public event EventHandler Click;

        internal void OnClick()
        {
            Click?.Invoke(this, EventArgs.Empty);
        }
    }

    public enum IdleDetectionMode
    {
        Enabled,
        Disabled,
    }

    public class LaunchingEventArgs : EventArgs
    {
    }

    public class ClosingEventArgs : EventArgs
    {
    }

    public class ActivatedEventArgs : EventArgs
    {
    }

    public class DeactivatedEventArgs : EventArgs
    {
    }

    /// <summary>
    /// Made by App.xaml; the phone raises Launching when it starts the app and Closing when the app
    /// closes.
    /// </summary>
    public class PhoneApplicationService
    {
        public PhoneApplicationService()
        {
            Current = this;
        }

        public static PhoneApplicationService Current { get; private set; }

        public IdleDetectionMode UserIdleDetectionMode { get; set; }

        public event EventHandler<LaunchingEventArgs> Launching;

        public event EventHandler<ClosingEventArgs> Closing;

#pragma warning disable CS0067 // The stand-in phone never sends an app to the background.
        public event EventHandler<ActivatedEventArgs> Activated;

        public event EventHandler<DeactivatedEventArgs> Deactivated;
#pragma warning restore CS0067

        internal void OnLaunching()
        {
            Launching?.Invoke(this, new LaunchingEventArgs());
        }

        internal void OnClosing()
        {
            Closing?.Invoke(this, new ClosingEventArgs());
        }
    }
}
