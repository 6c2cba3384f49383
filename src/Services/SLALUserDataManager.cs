using SL_Anim_Toggle_Tool.Model;
using System.IO;
using System.Text.Json;
using SL_Anim_Toggle_Tool.Model.SLAL;

namespace SL_Anim_Toggle_Tool.Services
{
    /// <summary>
    /// Builds the shared SLALUserDataInstance from defaults for every loaded source file, then
    /// overlays saved settings from SLALToggles.json in the override folder. Saved values are kept
    /// only for files and animation ids that still exist in the sources, so new animations get
    /// defaults and vanished ones are dropped. Blank tags are then refilled from the source, and
    /// saved aggressive tags set the aggressive flag. SlalFiles must be loaded before
    /// initialization, and saving writes the whole instance back as indented JSON.
    /// </summary>
    public class SLALUserDataManager
    {

        #region Properties
        /// <summary>
        /// Computed on each use, so it follows a change to the mod directory.
        /// </summary>
        private static string SLALToggleSaveDataPath
        {
            get => Path.Combine(UserConfigManager.FullModPath, "SLALToggles.json");
        }
        public static SLALUserData SLALUserDataInstance;
        #endregion

        #region Initialization
        public static void InitializeUserData()
        {
            //Load users data from file if success, otherwise create new.
            SLALUserData userData = null;
            var renderWithSaveData = true;
            // Any read or parse failure, including a missing save file, falls back to the defaults
            // alone.
            try
            {
                string jsonString = File.ReadAllText(SLALToggleSaveDataPath);

                userData = JsonSerializer.Deserialize<SLALUserData>(jsonString);
            }
            catch (Exception)
            {
                renderWithSaveData = false;
                //user data doesn't exist.
            }

            //Whether we had load data or not, we will use userdata for the final result. 
            var finalUserData = new SLALUserData(SLALSourceFileReader.SlalFiles);
            if (renderWithSaveData)
            {

                //Override any default settings, with setting from the file.
                foreach (var setData in userData.UserAnimationSetData.Values)
                {

                    // Lookup uses the saved FileName, so a saved set whose file is no longer
                    // loaded is ignored.
                    if (finalUserData.UserAnimationSetData.TryGetValue(setData.FileName, out var finalDataSet))
                    {
                        // The key list is copied first, so the loop does not enumerate the
                        // dictionary it writes to.
                        foreach (var animId in finalDataSet.AnimationData.Keys.ToList())
                        {
                            if (userData.UserAnimationSetData[setData.FileName].AnimationData.TryGetValue(animId, out var data))
                            {
                                // Replaces the whole default entry with the saved object, not just
                                // single fields.
                                finalDataSet.AnimationData[animId] = data;
                            }
                        }
                        // Both passes walk every set and only fill blanks or set the flag, so
                        // running them once per matched set gives the same result as running them
                        // once.
                        AddOriginalTagsIfNoTags(finalUserData);
                        CheckForIsAggressive(finalUserData);
                    }
                }
            }



            SLALUserDataInstance = finalUserData;
            // Ensures the override folder exists before anything is saved into it.
            if (!Directory.Exists(UserConfigManager.FullModPath))
            {
                Directory.CreateDirectory(UserConfigManager.FullModPath);
            }
        }
        /// <summary>
        /// For each set, maps the source file's animation ids to their tags. It fills any saved
        /// entry whose Tags are null, empty or whitespace, so clearing all tags restores the source
        /// tags on the next start.
        /// </summary>
        private static void AddOriginalTagsIfNoTags(SLALUserData finalUserData)
        {
            foreach (var setFilePair in finalUserData.UserAnimationSetData)
            {

                if (SLALSourceFileReader.SlalFiles.TryGetValue(setFilePair.Key, out var slalFile))
                {
                    var tagByAnimId = new Dictionary<string, string>();
                    foreach (var animation in slalFile.Animations)
                    {
                        // A source file with a repeated animation id makes Add throw here.
                        tagByAnimId.Add(animation.Id, animation.Tags);
                    }
                    foreach (var animationEntries in setFilePair.Value.AnimationData.Values)
                    {

                        if (string.IsNullOrWhiteSpace(animationEntries.Tags) && tagByAnimId.TryGetValue(animationEntries.AnimationId, out var tags))
                        {
                            animationEntries.Tags = tags;
                        }
                    }
                }
            }
        }

        //If any saved tags are flagged as aggressive, make it so.
        private static void CheckForIsAggressive(SLALUserData finalUserData)
        {
            // The lookup decides only whether to set the flag to true.
            foreach (var setFilePair in finalUserData.UserAnimationSetData)
            {
                foreach (var animEntries in setFilePair.Value.AnimationData)
                {
                    // The flag is only ever set here, never cleared.
                    if (SLALUserAnimationData.HasAggressiveTag(animEntries.Value.Tags))
                    {
                        animEntries.Value.MarkedSLAggresive = true;
                    }
                }
            }
        }
        #endregion

        #region User Data Logic

        /// <summary>
        /// Serializes the current in-memory instance in full and overwrites the previous save file.
        /// </summary>
        public static void SaveSlalToggledUserData()
        {
            string jsonString = JsonSerializer.Serialize(SLALUserDataInstance, new JsonSerializerOptions { WriteIndented = true });
            if (!Directory.Exists(UserConfigManager.FullModPath))
            {
                Directory.CreateDirectory(UserConfigManager.FullModPath);
            }
            File.WriteAllText(SLALToggleSaveDataPath, jsonString);

        }

        #endregion
    }
}
