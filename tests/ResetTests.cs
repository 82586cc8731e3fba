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
    }
}
