using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using Xunit;

namespace PhoneTests
{
    /// <summary>
    /// Starts the built phone program (stubs/Phone) with one app, types the input lines, and returns
    /// all that it printed.
    /// </summary>
    internal static class PhoneProgram
    {
        public static string Run(string app, params string[] input)
        {
            var _Start = new ProcessStartInfo("dotnet")
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                StandardOutputEncoding = Encoding.UTF8,
            };
            _Start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Phone.dll"));
            _Start.ArgumentList.Add(app);
            using (Process _Phone = Process.Start(_Start))
            {
                _Phone.StandardInput.Write(String.Join("\n", input) + "\nexit\n");
                _Phone.StandardInput.Close();
                string _Output = _Phone.StandardOutput.ReadToEnd();
                Assert.True(_Phone.WaitForExit(30000));
                return _Output;
            }
        }
    }
}
