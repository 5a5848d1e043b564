using System.IO;
using System.Windows.Forms;
using SportsDriveRecorder.Const;
using SportsDriveRecorder.Types;
using SportsDriveRecorder.Util;

namespace SportsDriveRecorder.Dialogs
{
    /// <summary>
    /// Model choice followed by the settings editor of that model for the folder DirPathSetting.
    /// The settings file found there (root or SET folder) is loaded into the editor; the dialog
    /// closes with the editor's result.
    /// </summary>
    public class ConfigModelSelectDialog : ModelSelectDialog
    {
        private string dirPathSetting = string.Empty;

        /// <summary>
        /// Card folder whose settings are edited.
        /// </summary>
        public string DirPathSetting
        {
            get { return this.dirPathSetting; }
            set
            {
                this.dirPathSetting = value;
                this.DirPathCard = value;
            }
        }

        protected override DialogResult Accept()
        {
            SettingInfo settingInfo = null;
            string path = FileUtil.CombinePath(this.dirPathSetting, CommonConst.FILE_NAME_SETTING_READ);
            if (!File.Exists(path))
            {
                path = FileUtil.CombinePath(this.dirPathSetting, FileUtil.CombinePath("SET", CommonConst.FILE_NAME_SETTING_READ));
            }
            if (File.Exists(path))
            {
                settingInfo = new SettingInfo();
                settingInfo.Load_SETINF(path);
            }
            if (this.selectedModel == 1)
            {
                using (Config22DALVADEXDialog config22 = new Config22DALVADEXDialog())
                {
                    config22.DirPathCard = this.dirPathSetting;
                    config22.SettingInfo = settingInfo;
                    config22.StartPosition = FormStartPosition.CenterParent;
                    return config22.ShowDialog(this);
                }
            }
            using (ConfigDialog config = new ConfigDialog())
            {
                config.DefaultDirPath = this.dirPathSetting;
                config.SettingInfo = settingInfo;
                config.StartPosition = FormStartPosition.CenterParent;
                return config.ShowDialog(this);
            }
        }
    }
}
