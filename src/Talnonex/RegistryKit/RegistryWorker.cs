using Microsoft.Win32;

namespace Talnonex.RegistryKit
{
    /// <summary>
    /// Reads and writes string values under keys of the current user.
    /// </summary>
    public static class RegistryWorker
    {
        /// <summary>
        /// Returns null when the key or the value is missing.
        /// </summary>
        public static string GetRegistryStringValue(string keyPath, string valueName)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(keyPath))
            {
                return key == null ? null : key.GetValue(valueName) as string;
            }
        }

        /// <summary>
        /// With createKey false nothing is written when the key does not exist yet.
        /// </summary>
        public static void SetRegistryStringValue(string keyPath, string valueName, string value, bool createKey)
        {
            using (RegistryKey key = createKey ? Registry.CurrentUser.CreateSubKey(keyPath) : Registry.CurrentUser.OpenSubKey(keyPath, true))
            {
                if (key != null)
                    key.SetValue(valueName, value ?? string.Empty);
            }
        }
    }
}
