/*
 * Runs the main page that restarts or shuts down the phone through an OS call from the imported
 * CSharp___DllImport library, optionally after an OK/Cancel prompt, and pins or unpins Start tiles
 * for both actions. Tile state is never stored: the tile properties read and change
 * ShellTile.ActiveTiles directly, matching tiles by the word shutdown or restart in their address,
 * while the prompt setting lives in isolated-storage application settings. A pinned tile opens
 * this page with a category query value, which OnNavigatedTo turns into a button press.
 */
using System;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Resources;
using System.Windows;
using CSharp___DllImport;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using System.Reflection;

namespace PowerSwitch
{
    public partial class MainPage : PhoneApplicationPage
    {
        #region Constant

        /// <summary>
        /// Key of the prompt flag in the application settings.
        /// </summary>
        private const string _ConfirmMessage = "ConfirmMessage";

        #endregion

        #region enum

        private enum eLanguagetype
        {
            UI,
            MSG,
        }

        #endregion

        #region Property

        private ResourceManager _ResourceManager;


        /// <summary>
        /// The phone's per-application settings store; this page uses it only for the prompt flag.
        /// </summary>
        public IsolatedStorageSettings _IsolatedStorageSettings = IsolatedStorageSettings.ApplicationSettings;

        #endregion

        #region public method

        public MainPage()
        {
            InitializeComponent();
            SetDefault();
        }

       
        
        #endregion

        protected override void OnNavigatedTo(System.Windows.Navigation.NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);

            string _Category;

            //Back from tile. A return to this page from another one keeps the category but runs no
            //action again.
            if (e.NavigationMode != System.Windows.Navigation.NavigationMode.Back && NavigationContext.QueryString.TryGetValue("category", out _Category))
            {
                // Only "shutdown" and "restart" start an action. Any other category value runs
                // nothing.
                if (_Category.Equals("shutdown", StringComparison.CurrentCultureIgnoreCase))
                {
                    // Called with null sender and arguments; the handlers use neither, so the same
                    // prompt and shutdown path runs as for a button tap.
                    button_Shutdown_Click(null, null);
                }
                else if (_Category.Equals("restart", StringComparison.CurrentCultureIgnoreCase))
                {
                    button_Restart_Click(null, null);
                }	

                // Leaves the page after a tile-started action, when a page stands behind it; a tile
                // start has none, so the page stays. This runs whether the action went ahead or the
                // prompt was cancelled.
                if (NavigationService.CanGoBack)
                    NavigationService.GoBack();
            }
            else
            {
                //Back from another task.
                if (e.NavigationMode == System.Windows.Navigation.NavigationMode.Back)
                {
                    //Pin status check.
                    if (toggleSwitch_Shutdown.IsChecked != IsShutdownTile)
                    {
                        // Flipping IsChecked fires the toggle handler, which calls the tile
                        // setter; that setter finds the tile state already equal to the new value,
                        // so nothing is created or deleted.
                        toggleSwitch_Shutdown.IsChecked = !toggleSwitch_Shutdown.IsChecked;
                    }
                    if (toggleSwitch_Restart.IsChecked != IsRestartTile)
                    {
                        toggleSwitch_Restart.IsChecked = !toggleSwitch_Restart.IsChecked;
                    }
                }
            }
        }

        

        #region event method

        private void ApplicationBarIconButton_Click(object sender, EventArgs e)
        {
            // Opens the about page; coming back from it goes through the Back branch of
            // OnNavigatedTo.
            NavigationService.Navigate(new Uri("/About.xaml", UriKind.Relative));
        }

        private void checkBox_Confirm_Checked(object sender, RoutedEventArgs e)
        {
            // Bound to both Checked and Unchecked, so the saved flag follows the box in both
            // directions; a null IsChecked counts as false.
            IsConfirmMessage = ((System.Windows.Controls.CheckBox)sender).IsChecked == true;
        }

        private void toggleSwitch_Restart_Checked(object sender, RoutedEventArgs e)
        {
            // Bound to both Checked and Unchecked; the setter pins or unpins the restart tile to
            // match the switch.
            IsRestartTile = ((Microsoft.Phone.Controls.ToggleSwitch)sender).IsChecked == true;
        }

        private void toggleSwitch_Shutdown_Checked(object sender, RoutedEventArgs e)
        {
            IsShutdownTile = ((Microsoft.Phone.Controls.ToggleSwitch)sender).IsChecked == true;
        }
        private void button_Restart_Click(object sender, RoutedEventArgs e)
        {
            // Defaults to going ahead, so with prompting off the reboot runs without any dialog.
            bool _YN = true;
            if (IsConfirmMessage)
            {
                MessageBoxResult _Result = MessageBox.Show(_ResourceManager.GetString(GetLanguageName(eLanguagetype.MSG, 1)), _ResourceManager.GetString(GetLanguageName(eLanguagetype.MSG, 2)), MessageBoxButton.OKCancel);
                // Any result other than Cancel, including OK, counts as consent.
                _YN = _Result != MessageBoxResult.Cancel;
            }

            if (_YN)
            {
                // Hands off to the imported OS call with the reboot flag.
                CSharp___DllImport.Phone.OS.Shutdown(CSharp___DllImport.EWX.EWX_REBOOT);
            }
        }

        private void button_Shutdown_Click(object sender, RoutedEventArgs e)
        {
            bool _YN = true;
            if (IsConfirmMessage)
            {
                // Message MSG_MainPage_003 is the shutdown question; the caption MSG_MainPage_002
                // is shared with the restart prompt.
                MessageBoxResult _Result = MessageBox.Show(_ResourceManager.GetString(GetLanguageName(eLanguagetype.MSG, 3)), _ResourceManager.GetString(GetLanguageName(eLanguagetype.MSG, 2)), MessageBoxButton.OKCancel);
                _YN = _Result != MessageBoxResult.Cancel;
            }

            if (_YN)
            {
                CSharp___DllImport.Phone.OS.Shutdown(CSharp___DllImport.EWX.EWX_SHUTDOWN);
            }
        }


        #endregion
        #region method

        /// <summary>
        /// Fills eight control texts from keys UI_MainPage_001 to UI_MainPage_008; an exception at
        /// any step, such as the first app bar button not being an icon button, is swallowed and
        /// leaves the remaining texts unchanged.
        /// </summary>
        private void SetLanguage()
        {
            try
            {
                if (_ResourceManager != null)
                {
                    ApplicationTitle.Text = _ResourceManager.GetString(GetLanguageName(eLanguagetype.UI, 1));
                    PageTitle.Text = _ResourceManager.GetString(GetLanguageName(eLanguagetype.UI, 2));
                    toggleSwitch_Shutdown.Header = _ResourceManager.GetString(GetLanguageName(eLanguagetype.UI, 3));
                    toggleSwitch_Restart.Header = _ResourceManager.GetString(GetLanguageName(eLanguagetype.UI, 4));
                    checkBox_Confirm.Content = _ResourceManager.GetString(GetLanguageName(eLanguagetype.UI, 5));
                    button_Restart.Content = _ResourceManager.GetString(GetLanguageName(eLanguagetype.UI, 6));
                    button_Shutdown.Content = _ResourceManager.GetString(GetLanguageName(eLanguagetype.UI, 7));
                    (ApplicationBar.Buttons[0] as ApplicationBarIconButton).Text = _ResourceManager.GetString(GetLanguageName(eLanguagetype.UI, 8));
                }
            }
            catch (Exception)
            {
            }
        }
        
        private string GetLanguageName(eLanguagetype In_LanguageType, int In_Index)
        {
            // Example: MSG and 3 give the key MSG_MainPage_003.
            return String.Format("{0}_{1}_{2:000}", In_LanguageType.ToString(), GetType().Name, In_Index);
        }
        #endregion

        #region private method

        private void SetDefault()
        {
            // Saved state is copied into the controls before the handlers below are attached;
            // attached first, they would fire on these assignments and write each value back to
            // the tiles and settings.
            SupportedOrientations = SupportedPageOrientation.Portrait;
            _ResourceManager = new ResourceManager(@"PowerSwitch.AppResources", Assembly.GetExecutingAssembly());
            SetLanguage();
            toggleSwitch_Restart.IsChecked = IsRestartTile;
            toggleSwitch_Shutdown.IsChecked = IsShutdownTile;
            // On first run this read also stores the default value true.
            checkBox_Confirm.IsChecked = IsConfirmMessage;

            toggleSwitch_Shutdown.Checked += new EventHandler<RoutedEventArgs>(toggleSwitch_Shutdown_Checked);
            toggleSwitch_Shutdown.Unchecked += new EventHandler<RoutedEventArgs>(toggleSwitch_Shutdown_Checked);
            toggleSwitch_Restart.Checked += new EventHandler<RoutedEventArgs>(toggleSwitch_Restart_Checked);
            toggleSwitch_Restart.Unchecked += new EventHandler<RoutedEventArgs>(toggleSwitch_Restart_Checked);
            checkBox_Confirm.Checked += new RoutedEventHandler(checkBox_Confirm_Checked);
            checkBox_Confirm.Unchecked += new RoutedEventHandler(checkBox_Confirm_Checked);
        }

        /// <summary>
        /// The address test is a substring match, so any tile whose address contains shutdown
        /// counts as pinned.
        /// </summary>
        private bool IsShutdownTile
        {
            get
            {
                //Return true if tiles was created.
                var _Tile = ShellTile.ActiveTiles.FirstOrDefault(x => x.NavigationUri.ToString().Contains("shutdown"));
                return (_Tile != null);
            }

            set
            {
                // Setting the current state again does nothing, so re-syncing the toggles never
                // creates a duplicate tile.
                if (IsShutdownTile != value)
                {
                    //Create tiles
                    if (value)
                    {
                        //Tile data
                        var _StandardTileData = new StandardTileData
                        {
                            BackgroundImage = new Uri("/Images/Shutdown.png", UriKind.Relative),
                            Title = _ResourceManager.GetString(GetLanguageName(eLanguagetype.MSG, 4))
                        };

                        // The category value in this address is what OnNavigatedTo reads when the
                        // tile is tapped; the tile title is message MSG_MainPage_004.
                        ShellTile.Create(new Uri("/MainPage.xaml?category=shutdown", UriKind.Relative), _StandardTileData);
                    }
                    else
                    {
                        //Delete the tile.
                        ShellTile.ActiveTiles.FirstOrDefault(x =>
                        {
                            if (x.NavigationUri.ToString().Contains("shutdown"))
                            {
                                x.Delete();
                                return true;
                            }
                            else
                                return false;
                        });
                    }
                }
            }
        }


        /// <summary>
        /// Same pattern as IsShutdownTile, keyed on the word restart, with image Restart.png and
        /// title MSG_MainPage_005.
        /// </summary>
        private bool IsRestartTile
        {
            get
            {
                //Return true if tiles was created.
                var _Tile = ShellTile.ActiveTiles.FirstOrDefault(x => x.NavigationUri.ToString().Contains("restart"));
                return (_Tile != null);
            }

            set
            {
                if (IsRestartTile != value)
                {
                    //Create tiles
                    if (value)
                    {
                        //Tile data
                        var _StandardTileData = new StandardTileData
                        {
                            BackgroundImage = new Uri("/Images/Restart.png", UriKind.Relative),
                            Title =   _ResourceManager.GetString(GetLanguageName(eLanguagetype.MSG, 5))
                        };

                        ShellTile.Create(new Uri("/MainPage.xaml?category=restart", UriKind.Relative), _StandardTileData);
                    }
                    else
                    {
                        //Delete the tile.
                        ShellTile.ActiveTiles.FirstOrDefault(x =>
                        {
                            if (x.NavigationUri.ToString().Contains("restart"))
                            {
                                x.Delete();
                                return true;
                            }
                            else
                                return false;
                        });
                    }
                }
            }
        }


        /// <summary>
        /// Reading stores true when the key is absent, so the getter always finds a bool to return.
        /// </summary>
        private bool IsConfirmMessage
        {
            get
            {
                if (!_IsolatedStorageSettings.Contains(_ConfirmMessage))
                {
                    //Set default value.
                    IsConfirmMessage = true;
                }

                return (bool)_IsolatedStorageSettings[_ConfirmMessage];

            }

            set
            {
                // Add is used only for a new key; an existing key is overwritten through the
                // indexer.
                if (!_IsolatedStorageSettings.Contains(_ConfirmMessage))
                {

                    _IsolatedStorageSettings.Add(_ConfirmMessage, value);
                }
                else
                {
                    _IsolatedStorageSettings[_ConfirmMessage] = value;
                }
            }
        }



        #endregion

       
    }
}
