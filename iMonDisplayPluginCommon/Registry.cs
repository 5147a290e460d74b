using System;
using Microsoft.Win32;

namespace iMonDisplayPluginCommon
{
    /// <summary>
    /// Reads the options from HKEY_CURRENT_USER\Software\iMonDisplayPlugin. This class shares its
    /// name with Microsoft.Win32.Registry, which is therefore named in full here.
    /// </summary>
    public static class Registry
    {
        const String KeyPath = @"Software\iMonDisplayPlugin";

        /// <summary>
        /// Only a DWORD LoggingEnabled of 1 turns logging on; a missing key or value leaves it
        /// off.
        /// </summary>
        public static void LoadConfigOptions(out ConfigOptions configOptions)
        {
            configOptions = new ConfigOptions();
            using (RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(KeyPath))
            {
                if (key != null)
                {
                    configOptions.LoggingEnabled = 1.Equals(key.GetValue("LoggingEnabled"));
                }
            }
        }
    }
}
