/*
 * Reads one named setting, either from appSettings or from the program's applicationSettings
 * section, and returns null where it is missing.
 */
using System.Configuration;

namespace MILELOR.Common
{
    public class ConfigHelper
    {
        private const string ApplicationSection = "applicationSettings/MILELOR.MainFrame.Properties.Settings";

        public enum ConfigType
        {
            /// <summary>appSettings</summary>
            AppSettings,
            /// <summary>the program's applicationSettings section</summary>
            Application
        }

        public static string ConfigGetValue(string key, ConfigType type)
        {
            if (type == ConfigType.AppSettings)
            {
                return ConfigurationManager.AppSettings[key];
            }
            var section = ConfigurationManager.GetSection(ApplicationSection) as ClientSettingsSection;
            SettingElement setting = section == null ? null : section.Settings.Get(key);
            // A missing section or key yields null; otherwise the text inside the setting's value
            // element is returned.
            return setting == null ? null : setting.Value.ValueXml.InnerText;
        }
    }
}
