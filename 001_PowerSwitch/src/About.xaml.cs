/*
 * Shows the app's about page: the constructor fixes portrait mode, loads the titles from the
 * assembly's AppResources resources and shows a version number parsed from the running assembly's
 * full name. Resource keys are built from a kind prefix, the page's type name and a three-digit
 * index, so each page reads its own strings. A link button opens the system browser at a fixed
 * address.
 */
using System;
using System.Resources;
using System.Windows;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Tasks;
using System.Reflection;
using System.Text.RegularExpressions;

namespace PowerSwitch
{
    public partial class About : PhoneApplicationPage
    {
        #region enum

        /// <summary>
        /// Prefix of resource keys: UI for control texts, MSG for messages.
        /// </summary>
        private enum eLanguagetype
        {
            UI,
            MSG,
        }

        #endregion

        #region Property

        private ResourceManager _ResourceManager;

        #endregion

        #region public method

        public About()
        {
            InitializeComponent();
            SetDefault();
        }

        #endregion

        #region event method

        private void hyperlinkButton_DllImport_Click(object sender, RoutedEventArgs e)
        {
            WebBrowserTask _Task = new WebBrowserTask();
            _Task.Uri = new Uri("http://forum.xda-developers.com/showthread.php?t=1006331");
            _Task.Show();

        }

        #endregion

        #region private method

        private void textBlock_Version_Refresh()
        {
            Regex _Regex = new Regex(@"^.*, Version=(?<version>.*), Culture.*$");
            Match _Version = _Regex.Match(Assembly.GetExecutingAssembly().FullName);
            string _VersionString = _Version.Success ? _Version.Groups["version"].Value : "1.0.0.0";
            textBlock_Version.Text = String.Format("Version: {0}", _VersionString);
        }

        #endregion

        #region method

        /// <summary>
        /// Any exception while reading the strings is swallowed, so a failed lookup leaves the
        /// remaining titles unchanged.
        /// </summary>
        private void SetLanguage()
        {
            try
            {
                if (_ResourceManager != null)
                {
                    ApplicationTitle.Text = _ResourceManager.GetString(GetLanguageName(eLanguagetype.UI, 1));
                    PageTitle.Text = _ResourceManager.GetString(GetLanguageName(eLanguagetype.UI, 2));
                }
            }
            catch (Exception)
            {
            }
        }

        private string GetLanguageName(eLanguagetype In_LanguageType, int In_Index)
        {
            // For UI and 1 on this page the key is UI_About_001; the index is zero-padded to three
            // digits.
            return String.Format("{0}_{1}_{2:000}", In_LanguageType.ToString(), GetType().Name, In_Index);
        }

        #endregion

        #region private method

        private void SetDefault()
        {
            SupportedOrientations = SupportedPageOrientation.Portrait;
            _ResourceManager = new ResourceManager(@"PowerSwitch.AppResources", Assembly.GetExecutingAssembly());
            SetLanguage();
            textBlock_Version_Refresh();
        }

        #endregion
    }
}
