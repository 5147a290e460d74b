/*
 * Stores a DWORD LoggingEnabled of 1 under the current user's key that Registry.LoadConfigOptions
 * reads and expects logging on, then removes the value and expects it off.
 */
using Microsoft.Win32;
using Xunit;

namespace iMonDisplayPluginCommon.Tests
{
    public class RegistryTests
    {
        [Fact]
        public void LoadConfigOptionsTurnsLoggingOnOnlyForAStoredOne()
        {
            ConfigOptions configOptions;
            using (RegistryKey key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(@"Software\iMonDisplayPlugin"))
            {
                key.SetValue("LoggingEnabled", 1, RegistryValueKind.DWord);
                Registry.LoadConfigOptions(out configOptions);
                Assert.True(configOptions.LoggingEnabled);

                // The key still exists but lacks the value, so this covers the missing-value case.
                key.DeleteValue("LoggingEnabled");
                Registry.LoadConfigOptions(out configOptions);
                Assert.False(configOptions.LoggingEnabled);
            }
        }
    }
}
