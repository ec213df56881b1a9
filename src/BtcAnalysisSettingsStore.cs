using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace belmeTec
{
    internal sealed class BtcAnalysisUserSettings
    {
        public bool UsePaidApi { get; set; }
        public string TokenviewApiKey { get; set; }
        public string TronGridApiKey { get; set; }
        public string PreferredAssetMode { get; set; }
        public int MaxHistoryPages { get; set; }
        public bool ResumeSuccessfulRows { get; set; }
        public bool FastScan { get; set; }
    }

    /// <summary>
    /// Keeps the wallet analysis settings as JSON in the user's application-data folder. The API
    /// keys are stored only encrypted for the current user (DPAPI, CurrentUser scope).
    /// </summary>
    internal static class BtcAnalysisSettingsStore
    {
        private const string TokenviewKeyField = "TokenviewApiKeyProtected";
        private const string TronGridKeyField = "TronGridApiKeyProtected";

        private static string SettingsPath
        {
            get
            {
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                    "belmeTec", "btc-analysis-settings.json");
            }
        }

        /// <summary>
        /// With no saved file, or one that cannot be read, the designer's defaults come back: free
        /// API, fast scan, resume on, AUTO, all pages.
        /// </summary>
        public static BtcAnalysisUserSettings Load()
        {
            var settings = new BtcAnalysisUserSettings
            {
                UsePaidApi = false,
                TokenviewApiKey = string.Empty,
                TronGridApiKey = string.Empty,
                PreferredAssetMode = WalletAssetModes.GetCode(WalletAssetMode.Auto),
                MaxHistoryPages = 0,
                ResumeSuccessfulRows = true,
                FastScan = true
            };
            if (!File.Exists(SettingsPath))
            {
                return settings;
            }
            try
            {
                JObject stored = JObject.Parse(File.ReadAllText(SettingsPath, Encoding.UTF8));
                JsonSerializer.CreateDefault().Populate(stored.CreateReader(), settings);
                settings.TokenviewApiKey = Unprotect((string)stored[TokenviewKeyField]);
                settings.TronGridApiKey = Unprotect((string)stored[TronGridKeyField]);
            }
            catch (JsonException)
            {
            }
            return settings;
        }

        public static void Save(BtcAnalysisUserSettings settings)
        {
            JObject stored = JObject.FromObject(settings);
            stored.Remove("TokenviewApiKey");
            stored.Remove("TronGridApiKey");
            stored[TokenviewKeyField] = Protect(settings.TokenviewApiKey);
            stored[TronGridKeyField] = Protect(settings.TronGridApiKey);
            Directory.CreateDirectory(Path.GetDirectoryName(SettingsPath));
            File.WriteAllText(SettingsPath, stored.ToString(Formatting.Indented), Encoding.UTF8);
        }

        private static string Protect(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return string.Empty;
            }
            byte[] encrypted = ProtectedData.Protect(Encoding.UTF8.GetBytes(value), null, DataProtectionScope.CurrentUser);
            return Convert.ToBase64String(encrypted);
        }

        /// <summary>
        /// A key saved by another user or machine cannot be decrypted and comes back empty.
        /// </summary>
        private static string Unprotect(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return string.Empty;
            }
            try
            {
                byte[] decrypted = ProtectedData.Unprotect(Convert.FromBase64String(value), null, DataProtectionScope.CurrentUser);
                return Encoding.UTF8.GetString(decrypted);
            }
            catch (Exception ex) when (ex is CryptographicException || ex is FormatException)
            {
                return string.Empty;
            }
        }
    }
}
