using System.IO;
using System.Text.Json;
using SL_Anim_Toggle_Tool.Model;

namespace SL_Anim_Toggle_Tool.Services
{
    /// <summary>
    /// Loads the persisted config from UserConfig.json under the roaming application data folder,
    /// falling back to a fresh ConfigData when the file is missing or unreadable. When the stored
    /// directory is blank or missing on disk, it shows a dialog and saves the chosen path. Other
    /// services read ConfigDataInstance and FullModPath, so InitializeConfigData must run before
    /// them.
    /// </summary>
    public class UserConfigManager
    {
        #region Constants

        /// <summary>
        /// Set once at type initialization; this works because ConfigDataDirectory is computed and
        /// reads no static field.
        /// </summary>
        private static string configFilePath = Path.Combine(ConfigDataDirectory, "UserConfig.json");


        public static string OverwriteModName = "SLAL JSON Override";
        public const string SL_AGGRESIVEDEFAULT_TAG = "AggressiveDefault";
        public const string SL_AGGRESIVE_TAG = "Aggressive";

        #endregion
        #region Properties
        public static ConfigData ConfigDataInstance;

        public static string FullModPath
        {
            // Example: directory "D:\MO2\mods" gives "D:\MO2\mods\SLAL JSON Override".
            // ConfigDataInstance must already be set.
            get => Path.Combine(ConfigDataInstance.MO2ModDirectory, OverwriteModName);
        }
        private static string ConfigDataDirectory
        {
            get => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Skyrim SLAL Toggle Tool");
        }

        #endregion


        #region Public Methods


        public static void InitializeConfigData()
        {
            try
            {
                if (!Directory.Exists(ConfigDataDirectory))
                {
                    Directory.CreateDirectory(ConfigDataDirectory);
                }
                if (File.Exists(configFilePath))
                {
                    ConfigDataInstance = JsonSerializer.Deserialize<ConfigData>(File.ReadAllText(configFilePath));
                }
                else
                {
                    ConfigDataInstance = new ConfigData();
                }
            }
            catch (Exception)
            {
                ConfigDataInstance = new ConfigData();

            }
            if (!ValidateMO2Directory(ConfigDataInstance.MO2ModDirectory))
            {
                ShowMO2DirectoryInputDialogue();
            }

        }

        public static void ShowMO2DirectoryInputDialogue()
        {
            var inputDialogue = new InputMODirectoryWindowDialogue();
            // ShowDialog returns bool?, and only an explicit true saves. On cancel the directory
            // stays as it was.
            if (inputDialogue.ShowDialog() == true)
            {
                ConfigDataInstance.MO2ModDirectory = inputDialogue.ProvidedPath;
                var jsonString = JsonSerializer.Serialize(ConfigDataInstance);
                // The config folder was created during initialization, so this write has its
                // parent directory.
                File.WriteAllText(configFilePath, jsonString);

            }

        }
        /// <summary>
        /// Returns true only for a non-blank path that exists as a directory; "" and a deleted
        /// folder both give false.
        /// </summary>
        public static bool ValidateMO2Directory(string path)
        {
            if (string.IsNullOrWhiteSpace(path))
            {
                return false;
            }

            if (!Directory.Exists(path))
            {
                return false;
            }

            return true;
        }
        #endregion
    }
}
