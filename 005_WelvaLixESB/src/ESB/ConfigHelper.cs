using System.Configuration;
using System.IO;

namespace WelvaLix.ESB
{
    public static class ConfigHelper
    {
        /// <summary>
        /// The appSettings of a configuration file; null when the path is empty or there is no such file.
        /// </summary>
        public static KeyValueConfigurationCollection AppSettings(string configFile)
        {
            if (string.IsNullOrEmpty(configFile) || !File.Exists(configFile)) return null;
            ExeConfigurationFileMap map = new ExeConfigurationFileMap() { ExeConfigFilename = configFile };
            return ConfigurationManager.OpenMappedExeConfiguration(map, ConfigurationUserLevel.None).AppSettings.Settings;
        }
    }
}
