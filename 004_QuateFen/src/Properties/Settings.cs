/*
 * Every property reads and writes the settings store under a key spelled the same as the property,
 * so renaming a property without its key string cuts it off from saved values. The periods are
 * kept as strings, which leaves parsing them to the callers.
 */
using System.Configuration;

namespace QuateFen.Properties
{
    /// <summary>
    /// The user's settings: the last periods of the view groups and the layout folders; empty by
    /// default, kept by Save().
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the one shared instance so that access from several threads is
        /// serialised.
        /// </summary>
        public static Settings Default { get; } = (Settings)Synchronized(new Settings());

        [UserScopedSetting, DefaultSettingValue("")]
        public string VonDat { get { return (string)this["VonDat"]; } set { this["VonDat"] = value; } }

        [UserScopedSetting, DefaultSettingValue("")]
        public string BisDat { get { return (string)this["BisDat"]; } set { this["BisDat"] = value; } }

        [UserScopedSetting, DefaultSettingValue("")]
        public string VonDatLohn { get { return (string)this["VonDatLohn"]; } set { this["VonDatLohn"] = value; } }

        [UserScopedSetting, DefaultSettingValue("")]
        public string BisDatLohn { get { return (string)this["BisDatLohn"]; } set { this["BisDatLohn"] = value; } }

        [UserScopedSetting, DefaultSettingValue("")]
        public string VonDatKontakt { get { return (string)this["VonDatKontakt"]; } set { this["VonDatKontakt"] = value; } }

        [UserScopedSetting, DefaultSettingValue("")]
        public string BisDatKontakt { get { return (string)this["BisDatKontakt"]; } set { this["BisDatKontakt"] = value; } }

        [UserScopedSetting, DefaultSettingValue("")]
        public string Dateipfad { get { return (string)this["Dateipfad"]; } set { this["Dateipfad"] = value; } }

        [UserScopedSetting, DefaultSettingValue("")]
        public string FileDialogPath { get { return (string)this["FileDialogPath"]; } set { this["FileDialogPath"] = value; } }
    }
}
