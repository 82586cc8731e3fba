using Xunit;

namespace PhoneTests
{
    public class PowerSwitchTests
    {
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
    }
}
