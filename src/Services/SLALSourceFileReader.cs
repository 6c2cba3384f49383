using System.IO;
using System.Text.Json;
using System.Windows;
using SL_Anim_Toggle_Tool.Model.SLAL;

namespace SL_Anim_Toggle_Tool.Services
{
    /// <summary>
    /// Collects animation JSON files from every mod folder under the configured MO2 directory,
    /// skipping the override folder. Each file is deserialized into the static SlalFiles, keyed by
    /// its name without extension. SlalFiles is shared with the user-data manager and the mod
    /// builder. It must be filled after the config is loaded and before InitializeUserData, which
    /// builds its defaults from it.
    /// </summary>
    public class SLALSourceFileReader
    {
        #region Properties
        public static Dictionary<string, SLALFile> SlalFiles;


        #endregion
        #region Public Logic 

        public static void ReadSLALFilesFromModsAndInitialize()
        {
            // A new dictionary on each call, so a reload drops files that have since been removed.
            SlalFiles = new Dictionary<string, SLALFile>();
            string currentFileName = "";

            var slalModJsonPaths = FindSLALJsonFiles();

            foreach (var jsonFilePath in slalModJsonPaths)
            {
                try
                {
                    currentFileName = Path.GetFileNameWithoutExtension(jsonFilePath);
                    string jsonString = File.ReadAllText(jsonFilePath);
                    SLALFile file = JsonSerializer.Deserialize<SLALFile>(jsonString);
                    // When two mods ship a file with the same name, the one enumerated later
                    // replaces the earlier one.
                    if (SlalFiles.ContainsKey(currentFileName))
                    {
                        SlalFiles[currentFileName] = file;
                        continue;
                    }
                    SlalFiles.Add(currentFileName, file);
                }
                catch (Exception e)
                {

                    // currentFileName is set before the read, so a read failure names this file.
                    MessageBox.Show("Issues with File " + currentFileName + "\n " + e.Message);
                    // Shutdown does not stop this loop, so the remaining paths are left here.
                    Application.Current.Shutdown();
                    return;
                }


            }
        }



        #endregion

        #region Private Logic

        /// <summary>
        /// Runs outside the caller's try block, so the exception below propagates to whoever
        /// started the read.
        /// </summary>
        private static List<string> FindSLALJsonFiles()
        {
            List<string> slalModJsonPaths = new List<string>();
            if (!UserConfigManager.ValidateMO2Directory(UserConfigManager.ConfigDataInstance.MO2ModDirectory))
            {
                throw new Exception("MO2 mods directory not found, this shouldn't happen since you can't start the program without setting it to a valid directory. Please post this error on the LL mod page.");
            }

            if (!Directory.Exists(UserConfigManager.FullModPath))
            {
                // Creates the override folder so later writes into it have a parent directory.
                Directory.CreateDirectory(UserConfigManager.FullModPath);
            }

            foreach (var modPath in Directory.GetDirectories(UserConfigManager.ConfigDataInstance.MO2ModDirectory))
            {
                // A substring test, so any mod path containing the override name is skipped,
                // including the generated output.
                if (modPath.Contains(UserConfigManager.OverwriteModName)) continue;

                string jsonDirectoryPath = Path.Combine(modPath, "SLAnims", "json");
                if (Directory.Exists(jsonDirectoryPath))
                {
                    slalModJsonPaths.AddRange(Directory.GetFiles(jsonDirectoryPath, "*.json"));
                }
            }

            return slalModJsonPaths;
        }

        #endregion

    }
}
