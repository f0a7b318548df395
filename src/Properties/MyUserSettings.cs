/*
 * Holds the last chosen serial port name as a per-user setting, which MainForm reads at start and
 * saves on close; the indexer key matches the property name so ApplicationSettingsBase can find
 * it.
 */
using System.Configuration;

namespace PRS.Properties
{
    public class MyUserSettings : ApplicationSettingsBase
    {
        #region Public Properties
        [UserScopedSetting()]
        [DefaultSettingValue("")]
        public string SelectedComPort
        {
            get
            {
                return ((string)(this["SelectedComPort"]));
            }
            set
            {
                this["SelectedComPort"] = value;
            }
        }

        #endregion
    }
}
