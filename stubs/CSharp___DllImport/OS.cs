// Stand-in for the native library "CSharp - DllImport": the phone can't be had here, so a request to
// power off or restart is printed where the phone would carry it out. See README.md.
using System;

namespace CSharp___DllImport
{
    /// <summary>
    /// ExitWindowsEx's flags.
    /// </summary>
    public enum EWX
    {
        EWX_SHUTDOWN = 1,
        EWX_REBOOT = 2,
    }
}

namespace CSharp___DllImport.Phone
{
    public static class OS
    {
        public static void Shutdown(EWX flags)
        {
            Console.WriteLine("OS.Shutdown({0})", flags);
        }
    }
}
