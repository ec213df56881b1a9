using System;
using System.Collections.Generic;
using System.Configuration;

namespace belmeTec.Tests
{
    /// <summary>
    /// Changes appSettings in the test's .config file, as a user editing the program's .config
    /// would, and puts the old values back when disposed.
    /// </summary>
    internal sealed class AppSettingsOverride : IDisposable
    {
        private readonly Dictionary<string, string> previous = new Dictionary<string, string>();

        public AppSettingsOverride(params string[] keysAndValues)
        {
            Configuration configuration = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            for (int i = 0; i < keysAndValues.Length; i += 2)
            {
                previous[keysAndValues[i]] = configuration.AppSettings.Settings[keysAndValues[i]].Value;
                configuration.AppSettings.Settings[keysAndValues[i]].Value = keysAndValues[i + 1];
            }
            Save(configuration);
        }

        public void Dispose()
        {
            Configuration configuration = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            foreach (KeyValuePair<string, string> setting in previous)
            {
                configuration.AppSettings.Settings[setting.Key].Value = setting.Value;
            }
            Save(configuration);
        }

        private static void Save(Configuration configuration)
        {
            configuration.Save(ConfigurationSaveMode.Modified);
        }
    }
}
