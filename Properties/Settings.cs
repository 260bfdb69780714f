/*
 * Keeps the move settings of each axis as user-scoped application settings, one property per
 * value, with a trailing 0 or 1 choosing the axis. Every property reads and writes the
 * ApplicationSettingsBase indexer under its own name, so each string key must match its property
 * name exactly.
 */
using System.Configuration;

namespace MyDrive.Properties
{
    /// <summary>
    /// User settings: the move settings of the two axes, read when MainForm loads and saved when
    /// it closes.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the single instance so that access from several threads is
        /// synchronized; every caller shares this one object through Default.
        /// </summary>
        private static Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default { get { return defaultInstance; } }

        [UserScopedSetting, DefaultSettingValue("10000")]
        public int MoveDist0 { get { return (int)this["MoveDist0"]; } set { this["MoveDist0"] = value; } }

        [UserScopedSetting, DefaultSettingValue("10000")]
        public int MoveDist1 { get { return (int)this["MoveDist1"]; } set { this["MoveDist1"] = value; } }

        [UserScopedSetting, DefaultSettingValue("10000")]
        public uint MaxVel0 { get { return (uint)this["MaxVel0"]; } set { this["MaxVel0"] = value; } }

        [UserScopedSetting, DefaultSettingValue("10000")]
        public uint MaxVel1 { get { return (uint)this["MaxVel1"]; } set { this["MaxVel1"] = value; } }

        /// <summary>
        /// Default strings are converted to the property's type, so "0.1" is stored as the double
        /// 0.1 and the getter's cast matches.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("0.1")]
        public double Tacc0 { get { return (double)this["Tacc0"]; } set { this["Tacc0"] = value; } }

        [UserScopedSetting, DefaultSettingValue("0.1")]
        public double Tacc1 { get { return (double)this["Tacc1"]; } set { this["Tacc1"] = value; } }

        [UserScopedSetting, DefaultSettingValue("0.1")]
        public double Tdec0 { get { return (double)this["Tdec0"]; } set { this["Tdec0"] = value; } }

        [UserScopedSetting, DefaultSettingValue("0.1")]
        public double Tdec1 { get { return (double)this["Tdec1"]; } set { this["Tdec1"] = value; } }
    }
}
