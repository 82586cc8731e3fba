// Stand-in for the phone's launchers (Microsoft.Phone.Tasks): only what the apps use. See README.md.
using System;

namespace Microsoft.Phone.Tasks
{
    public class WebBrowserTask
    {
        public Uri Uri { get; set; }

        /// <summary>
        /// Prints the address that the phone's browser would open.
        /// </summary>
        public void Show()
        {
            Console.WriteLine("Browser: {0}", Uri);
        }
    }
}
