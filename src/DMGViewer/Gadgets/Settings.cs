using System.Configuration;

namespace PrinoVex.UIFramework
{
    /// <summary>
    /// Reads the settings of the application from its configuration file.
    /// </summary>
    public static class Settings
    {
        /// <summary>
        /// Returns the value of a setting of the appSettings section, or an empty string when it is not set.
        /// </summary>
        /// <param name="p_strKey">The name of the setting.</param>
        public static string GetSettingValue(string p_strKey)
        {
            return ConfigurationManager.AppSettings[p_strKey] ?? string.Empty;
        }
    }
}
