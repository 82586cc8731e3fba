// Stand-in for the phone's application settings (System.IO.IsolatedStorage): kept in memory while the
// phone runs, across restarts of the app. See README.md.
using System.Collections.Generic;

namespace System.IO.IsolatedStorage
{
    public sealed class IsolatedStorageSettings
    {
        private readonly Dictionary<string, object> _Settings = new Dictionary<string, object>();

        private IsolatedStorageSettings()
        {
        }

        public static IsolatedStorageSettings ApplicationSettings { get; } = new IsolatedStorageSettings();

        public bool Contains(string key)
        {
            return _Settings.ContainsKey(key);
        }

        public void Add(string key, object value)
        {
            _Settings.Add(key, value);
        }

        public object this[string key]
        {
            get { return _Settings[key]; }
            set { _Settings[key] = value; }
        }
    }
}
