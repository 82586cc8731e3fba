/*
 * Drives the Reset app through PhoneProgram.Run with scripted taps, holds, tile launches and
 * dialog answers. Tapping a button asks for confirmation before shutting down or rebooting.
 * Holding a button asks before pinning a tile, and a pinned tile launch asks again before acting.
 */
using Xunit;

namespace PhoneTests
{
    public class ResetTests
    {
        [Fact]
        public void Start_ShowsTheMainPage()
        {
            string _Screen = PhoneProgram.Run("Reset");

            Assert.Contains("== Reset: MainPage ==", _Screen);
            Assert.Contains("TextBlock: 关机 / 重启", _Screen);
            Assert.Contains("Button buttonActions_Shutdown\n", _Screen);
            Assert.Contains("Button buttonActions_Restart\n", _Screen);
            Assert.Contains("TextBlock textActions_DirectionsTap: 点击: 立即执行", _Screen);
            Assert.Contains("TextBlock textAbout_About: 关于", _Screen);
        }

        [Fact]
        public void Tap_AfterOk_Acts_AndCancelDoesNothing()
        {
            string _Output = PhoneProgram.Run("Reset", "tap buttonActions_Shutdown", "Cancel", "tap buttonActions_Shutdown", "OK", "tap buttonActions_Restart", "OK");

            // A Cancel prompt followed directly by a page header shows that nothing was run.
            Assert.Contains("MessageBox [关机] 继续? (OK/Cancel)\n==", _Output);
            Assert.Contains("MessageBox [关机] 继续? (OK/Cancel)\nOS.Shutdown(EWX_SHUTDOWN)\n", _Output);
            Assert.Contains("MessageBox [重启] 继续? (OK/Cancel)\nOS.Shutdown(EWX_REBOOT)\n", _Output);
        }

        [Fact]
        public void Hold_AfterOk_PinsATile_AndCancelOrASecondHoldPinsNone()
        {
            // The first hold is cancelled, the next two pin tiles, and the last two holds are
            // accepted again on buttons that are already pinned.
            string _Output = PhoneProgram.Run("Reset", "hold buttonActions_Shutdown", "Cancel", "hold buttonActions_Shutdown", "OK", "hold buttonActions_Restart", "OK",
                "hold buttonActions_Shutdown", "OK", "hold buttonActions_Restart", "OK", "tiles");

            // The pin prompt uses its own title, separate from the action titles.
            Assert.Contains("MessageBox [钉住瓷块] 继续? (OK/Cancel)\n==", _Output);
            // Exactly three tiles in this order, with "==" after tile 3, prove that the repeated
            // holds added no duplicates.
            Assert.Contains("Start screen:\n  tile 1: Reset /\n"
                + "  tile 2: /MainPage.xaml?action=shutdown \"关机\" Background_Shutdown.png\n"
                + "  tile 3: /MainPage.xaml?action=restart \"重启\" Background_Restart.png\n==", _Output);
        }

        [Fact]
        public void TileStart_AfterOk_Acts_AndCancelStaysOnThePage()
        {
            // Tile 2 is the shutdown tile; Cancel must keep the app open on MainPage, and the
            // later OK runs the shutdown.
            string _Output = PhoneProgram.Run("Reset", "hold buttonActions_Shutdown", "OK", "back", "tile 2", "Cancel", "tile 2", "OK");

            Assert.Contains("MessageBox [关机] 继续? (OK/Cancel)\n== Reset: MainPage", _Output);
            Assert.DoesNotContain("Reset closed on", _Output);
            Assert.Contains("MessageBox [关机] 继续? (OK/Cancel)\nOS.Shutdown(EWX_SHUTDOWN)\n== Reset: MainPage", _Output);
        }
    }
}
