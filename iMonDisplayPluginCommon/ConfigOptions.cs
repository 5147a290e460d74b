using System;

namespace iMonDisplayPluginCommon
{
    /// <summary>
    /// The options read at start by Registry.LoadConfigOptions.
    /// </summary>
    public class ConfigOptions
    {
        public Boolean LoggingEnabled { get; set; } = false;
    }
}
