/*
 * Shows a page with shutdown and restart buttons. A tap asks OK/Cancel, and OK calls OS.Shutdown
 * with the matching EWX flag. A hold offers to pin a start tile whose URI carries action=shutdown
 * or action=restart, unless such a tile is already pinned. When the page opens with that query
 * key, OnNavigatedTo asks again and runs the action. The two fields are scratch state that every
 * handler overwrites.
 */
using System;
using System.Linq;
using System.Windows;
using CSharp___DllImport;
using CSharp___DllImport.Phone;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;

namespace Reset
{
    /// <summary>
    /// MainPage
    /// </summary>
    public partial class MainPage : PhoneApplicationPage
    {
        /// <summary>
        /// Holds the latest dialog result. Each handler assigns it before reading it, so no value
        /// carries over between handlers.
        /// </summary>
        MessageBoxResult message;
        /// <summary>
        /// Each hold handler sets it to its action's tile, if one is pinned, before reading it; a
        /// pin request only goes ahead while there is none.
        /// </summary>
        ShellTile findTile;
            
        /// <summary>
        /// MainPage
        /// </summary>
        public MainPage()
        {
            InitializeComponent();
        }

        private void button_Shutdown_Tap(object sender, System.Windows.Input.GestureEventArgs e)
        {
            message = MessageBox.Show("继续?", "关机", MessageBoxButton.OKCancel);
            // Only OK runs the shutdown here, while the hold and tile paths accept any result
            // other than Cancel.
            if (message == MessageBoxResult.OK)
            {
                shutdown();
            }
        }

        private void button_Shutdown_Hold(object sender, System.Windows.Input.GestureEventArgs e)
        {
            message = MessageBox.Show("继续?", "钉住瓷块", MessageBoxButton.OKCancel);
            if (message != MessageBoxResult.Cancel)
            {
                // Matches by substring of the tile's navigation URI, so a tile at
                // "/MainPage.xaml?action=shutdown" is found.
                findTile = ShellTile.ActiveTiles.FirstOrDefault(x => x.NavigationUri.ToString().Contains("action=shutdown"));
                if (findTile == null)
                {
                    StandardTileData tileData = new StandardTileData
                    {
                        Title = "关机",
                        BackgroundImage = new Uri(@"Background_Shutdown.png", UriKind.Relative),
                    };
                    // This URI is what OnNavigatedTo later reads. The lookup above keeps a second
                    // tile with the same URI from being created.
                    ShellTile.Create(new Uri("/MainPage.xaml?action=shutdown", UriKind.Relative), tileData);
                }
            }

        }

        /// <summary>
        /// 关机
        /// </summary>
        void shutdown()
        {
            // Shutdown and restart differ only in the EWX flag passed to this same OS.Shutdown
            // call.
            OS.Shutdown(EWX.EWX_SHUTDOWN);
        }


        private void button_Restart_Tap(object sender, System.Windows.Input.GestureEventArgs e)
        {
            message = MessageBox.Show("继续?", "重启", MessageBoxButton.OKCancel);
            // As with shutdown, only OK proceeds.
            if (message == MessageBoxResult.OK)
            {
                restart();
            }
        }

        private void button_Restart_Hold(object sender, System.Windows.Input.GestureEventArgs e)
        {
            message = MessageBox.Show("继续?", "钉住瓷块", MessageBoxButton.OKCancel);
            if (message != MessageBoxResult.Cancel)
            {
                // Searches for "action=restart", so a pinned shutdown tile doesn't block pinning a
                // restart tile.
                findTile = ShellTile.ActiveTiles.FirstOrDefault(x => x.NavigationUri.ToString().Contains("action=restart"));
                if (findTile == null)
                {
                    StandardTileData tileData = new StandardTileData
                    {
                        Title = "重启",
                        BackgroundImage = new Uri(@"Background_Restart.png", UriKind.Relative),
                    };
                    // Opening this tile gives a query "action" of "restart", which OnNavigatedTo
                    // routes to the restart branch.
                    ShellTile.Create(new Uri("/MainPage.xaml?action=restart", UriKind.Relative), tileData);
                }
            }
        }

        /// <summary>
        /// 重启
        /// </summary>
        void restart()
        {
            // Uses EWX_REBOOT where shutdown passes EWX_SHUTDOWN.
            OS.Shutdown(EWX.EWX_REBOOT);
        }


        /// <summary>
        /// Runs on every navigation to the page, but acts only when the URI has an "action" key.
        /// </summary>
        protected override void OnNavigatedTo(System.Windows.Navigation.NavigationEventArgs e)
        {
            if (NavigationContext.QueryString.ContainsKey("action"))
            {
                string state = NavigationContext.QueryString["action"];
                // Only the exact values "restart" and "shutdown" act; any other value falls
                // through and nothing happens.
                if ("restart" == state)
                {
                    message = MessageBox.Show("继续?", "重启", MessageBoxButton.OKCancel);
                    // When opened from a tile, the user confirms again before the action runs; any
                    // result other than Cancel runs it. Cancel goes back, or, with no page behind
                    // (a tile start), stays on the page.
                    if (message != MessageBoxResult.Cancel)
                        restart();
                    
                    else if (NavigationService.CanGoBack)
                        NavigationService.GoBack();

                }
                else if ("shutdown" == state)
                {
                    // Same confirm, go-back and stay rules as the restart branch, but for
                    // shutdown.
                    message = MessageBox.Show("继续?", "关机", MessageBoxButton.OKCancel);
                    if (message != MessageBoxResult.Cancel)
                        shutdown();
                    
                    else if (NavigationService.CanGoBack)
                        NavigationService.GoBack();

                }
            }
        }
    }
}
