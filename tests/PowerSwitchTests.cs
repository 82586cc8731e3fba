/*
 * Drives the PowerSwitch phone app through PhoneProgram.Run, which takes the app name and a script
 * of inputs (taps, back, tile launches, dialog answers) and returns the printed screen and system
 * output as one string. The tests check the rendered pages, the confirm dialog, the shutdown or
 * reboot calls, how tiles are pinned and removed, and the About page. Most assertions match exact
 * text joined by "\n" to prove that one event directly follows another.
 */
using System;
using System.IO;
using Xunit;

namespace PhoneTests
{
    public class PowerSwitchTests
    {
        /// <summary>
        /// Shared by several tests so each one checks the exact prompt before asserting what
        /// follows it.
        /// </summary>
        private const string _ShutdownPrompt = "MessageBox [Power] Shut down the phone? (OK/Cancel)";

        [Fact]
        public void Start_ShowsTheMainPage()
        {
            string _Screen = PhoneProgram.Run("PowerSwitch");

            Assert.Contains("== PowerSwitch: MainPage ==", _Screen);
            Assert.Contains("ToggleSwitch toggleSwitch_Shutdown: Shutdown tile [Off]", _Screen);
            Assert.Contains("ToggleSwitch toggleSwitch_Restart: Restart tile [Off]", _Screen);
            Assert.Contains("CheckBox checkBox_Confirm: [x] Confirm", _Screen);
            Assert.Contains("Button button_Restart: Restart", _Screen);
            Assert.Contains("Button button_Shutdown: Shutdown", _Screen);
            Assert.Contains("appbar 1: About", _Screen);
        }

        [Fact]
        public void Shutdown_AfterOk_ShutsThePhoneDown()
        {
            // "OK" answers the dialog that the tap opens, so the shutdown call must come straight
            // after the prompt.
            string _Output = PhoneProgram.Run("PowerSwitch", "tap button_Shutdown", "OK");

            Assert.Contains(_ShutdownPrompt + "\nOS.Shutdown(EWX_SHUTDOWN)", _Output);
        }

        [Fact]
        public void Cancel_BlocksTheAction()
        {
            string _Output = PhoneProgram.Run("PowerSwitch", "tap button_Shutdown", "Cancel");

            Assert.Contains(_ShutdownPrompt, _Output);
            Assert.DoesNotContain("OS.Shutdown", _Output);
        }

        [Fact]
        public void Restart_AfterOk_RestartsThePhone()
        {
            // The lowercase "ok" is expected to count as OK just like "OK".
            string _Output = PhoneProgram.Run("PowerSwitch", "tap button_Restart", "ok");

            Assert.Contains("MessageBox [Power] Restart the phone? (OK/Cancel)\nOS.Shutdown(EWX_REBOOT)", _Output);
        }

        [Fact]
        public void Confirm_Unticked_ActsAtOnce_AndIsKeptAcrossRestarts()
        {
            // Unticking Confirm, closing with back and relaunching from tile 1 checks that the
            // setting survives a restart, and that neither action shows a dialog afterwards.
            string _Output = PhoneProgram.Run("PowerSwitch", "tap checkBox_Confirm", "back", "tile 1", "tap button_Shutdown", "tap button_Restart");

            Assert.DoesNotContain("MessageBox", _Output);
            Assert.Contains("OS.Shutdown(EWX_SHUTDOWN)", _Output);
            Assert.Contains("OS.Shutdown(EWX_REBOOT)", _Output);
            // Substring from the last page header limits the check to the relaunched page, so the
            // initial "[x]" render cannot satisfy it; if no header were printed, Substring(-1)
            // would throw.
            Assert.Contains("CheckBox checkBox_Confirm: [ ] Confirm", _Output.Substring(_Output.LastIndexOf("== PowerSwitch")));
        }

        [Fact]
        public void TileSwitches_PinAndRemoveTheirTiles()
        {
            // Each switch is toggled twice: on pins its tile, off removes it, and "tiles" then
            // lists the Start screen.
            string _Output = PhoneProgram.Run("PowerSwitch", "tap toggleSwitch_Shutdown", "tap toggleSwitch_Restart", "tap toggleSwitch_Shutdown", "tap toggleSwitch_Restart", "tiles");

            Assert.Contains("Start: pinned /MainPage.xaml?category=shutdown \"Shutdown\" /Images/Shutdown.png", _Output);
            Assert.Contains("Start: pinned /MainPage.xaml?category=restart \"Restart\" /Images/Restart.png", _Output);
            Assert.Contains("Start: removed /MainPage.xaml?category=shutdown", _Output);
            Assert.Contains("Start: removed /MainPage.xaml?category=restart", _Output);
            // The "==" right after tile 1 proves that only the app's own tile is left.
            Assert.Contains("Start screen:\n  tile 1: PowerSwitch /\n==", _Output);
        }

        [Fact]
        public void TileStart_RunsTheAction_AndCancelStaysOnThePage()
        {
            // Tile 2 is the pinned shutdown tile; the first launch is answered OK and the second
            // Cancel, then About is opened and closed.
            string _Output = PhoneProgram.Run("PowerSwitch", "tap toggleSwitch_Shutdown", "back", "tile 2", "OK", "tile 2", "Cancel", "appbar 1", "back");

            Assert.Contains(_ShutdownPrompt + "\nOS.Shutdown(EWX_SHUTDOWN)\n== PowerSwitch: MainPage", _Output);
            // Cancel leaves the app on MainPage instead of closing it.
            Assert.Contains(_ShutdownPrompt + "\n== PowerSwitch: MainPage", _Output);
            Assert.DoesNotContain("PowerSwitch closed on", _Output);
            // Returning from About must not run the tile's action a second time.
            Assert.DoesNotContain("MessageBox", _Output.Substring(_Output.LastIndexOf("== PowerSwitch: About")));
        }

        [Fact]
        public void TileStart_WithAnUnknownCategory_RunsNoAction()
        {
            // Builds the app directly and redirects the console; the queued "OK" answers would
            // accept any prompt, so empty output proves that the unknown "reboot" category shows
            // no dialog and makes no call.
            var _App = new PowerSwitch.App();
            var _Output = new StringWriter();
            Console.SetOut(_Output);
            Console.SetIn(new StringReader("OK\nOK\n"));

            _App.RootFrame.Navigate(new Uri("/MainPage.xaml?category=reboot", UriKind.Relative));
            Assert.Equal("", _Output.ToString());
        }

        [Fact]
        public void BackFromAbout_TurnsOffTheSwitchOfAnUnpinnedTile()
        {
            // The shutdown tile is unpinned from Start while About is open, so the switch state on
            // returning must come from the tiles that exist now.
            string _Output = PhoneProgram.Run("PowerSwitch", "tap toggleSwitch_Shutdown", "appbar 1", "unpin 2", "back");

            Assert.Contains("ToggleSwitch toggleSwitch_Shutdown: Shutdown tile [Off]", _Output.Substring(_Output.LastIndexOf("== PowerSwitch")));
        }

        [Fact]
        public void About_ShowsTheVersion_OpensTheBrowser_AndGoesBack()
        {
            // Tapping the hyperlink should open the browser, and back should return to MainPage.
            string _Output = PhoneProgram.Run("PowerSwitch", "appbar 1", "tap hyperlinkButton_DllImport", "back");

            Assert.Contains("== PowerSwitch: About ==\n  TextBlock ApplicationTitle: Power\n  TextBlock PageTitle: About\n  TextBlock textBlock_Version: Version: 1.0.0.0", _Output);
            Assert.Contains("Browser: http://forum.xda-developers.com/showthread.php?t=1006331", _Output);
            Assert.Contains("== PowerSwitch: MainPage ==", _Output.Substring(_Output.LastIndexOf("== PowerSwitch")));
        }
    }
}
