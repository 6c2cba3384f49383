/*
 * Regenerates the override mod's SLAnims/json folder from the user's settings. It stops if no mod
 * directory is set, clears existing .json files and writes one file per loaded source file. Each
 * written file keeps only the toggled animations and carries the user's tags, with the aggressive
 * tags forced to match the user's flag. Building the output edits the shared SlalFiles in place,
 * so the sources are read again at the end to restore their unfiltered contents.
 */
using SL_Anim_Toggle_Tool.Model.SLAL;
using System.IO;
using System.Windows;

namespace SL_Anim_Toggle_Tool.Services
{
    public class SLALFileModBuilder
    {
        public static void BuildModFromUserData()
        {
            //Delete all the other .json
            string jsonFolderPath = Path.Combine(UserConfigManager.FullModPath, "SLAnims", "json");
            if (string.IsNullOrWhiteSpace(UserConfigManager.ConfigDataInstance.MO2ModDirectory))
            {
                MessageBox.Show("Unable to create files due to invalid mod directory set above.");
                return;
            }
            if (!Directory.Exists(jsonFolderPath))
            {
                Directory.CreateDirectory(jsonFolderPath);
            }

            // Removes earlier output so a set that is no longer produced does not stay behind.
            foreach (var file in Directory.GetFiles(jsonFolderPath, "*.json"))
            {
                File.Delete(file);
            }
            //Create all the files we need for each SLAL file
            foreach (var animationSetFile in convertUserDataToSlalFiles())
            {
                SLALFile updatedAnimationSetData = animationSetFile.Value;
                // The output name comes from the user-data entry under the same key as the source
                // file.
                string fileName = SLALUserDataManager.SLALUserDataInstance.UserAnimationSetData[animationSetFile.Key].FileName;
                var jsonText = JsonSerializerWrapper.Serialize(updatedAnimationSetData);
                File.WriteAllText(Path.Combine(jsonFolderPath, fileName + ".json"), jsonText);
            }

            // The reader skips the override folder, so this reloads the original, unfiltered
            // animations that the conversion overwrote.
            SLALSourceFileReader.ReadSLALFilesFromModsAndInitialize();
            MessageBox.Show("Generated files to SLAL JSON Override");

        }

        private static Dictionary<string, SLALFile> convertUserDataToSlalFiles()
        {
            foreach (var fileName in SLALSourceFileReader.SlalFiles.Keys.ToList())
            {
                SLALFile finalFile = SLALSourceFileReader.SlalFiles[fileName];

                if (SLALUserDataManager.SLALUserDataInstance.UserAnimationSetData.TryGetValue(fileName, out var userAnimationSet))
                {
                    // Each animation id in the source must have an entry in the set's
                    // AnimationData, or this indexer throws KeyNotFoundException.
                    finalFile.Animations = finalFile.Animations.Where(anim => userAnimationSet.AnimationData[anim.Id].Toggled).ToList();
                    foreach (var animation in finalFile.Animations)
                    {
                        var userAnimData = userAnimationSet.AnimationData[animation.Id];
                        animation.Tags = userAnimData.Tags;
                        // Runs after the user's tags replace the source tags, so the flag check
                        // works on the final tag string.
                        CheckForSLAggressiveTag(animation, userAnimData);
                    }
                }

            }

            return SLALSourceFileReader.SlalFiles;
        }
        /// <summary>
        /// Example: Tags "Oral,Aggressive" with the flag off becomes "Oral". With the flag on,
        /// "Oral" becomes "Oral,Aggressive,AggressiveDefault". The first test uses a substring
        /// match, so "AggressiveDefault" alone with the flag on still fails that test and falls
        /// through to the exact split check, which appends "Aggressive".
        /// </summary>
        private static void CheckForSLAggressiveTag(AnimationData rawAnimationData, SLALUserAnimationData userAnimationData)
        {
            var aggroTags = new List<string>();
            aggroTags.Add(UserConfigManager.SL_AGGRESIVE_TAG);
            aggroTags.Add(UserConfigManager.SL_AGGRESIVEDEFAULT_TAG);
            foreach (var aggroTag in aggroTags)
            {
                if (rawAnimationData.Tags.Contains(aggroTag) && !userAnimationData.MarkedSLAggresive)
                {
                    // Only list entries equal to the tag are removed, so "AggressiveDefault" is
                    // not touched by the "Aggressive" pass and no empty entry is left behind.
                    rawAnimationData.Tags = string.Join(",", rawAnimationData.Tags.Split(',').Where(tag => tag != aggroTag));
                }
                else if (!rawAnimationData.Tags.Split(',').Contains(aggroTag) && userAnimationData.MarkedSLAggresive)
                {
                    rawAnimationData.Tags = rawAnimationData.Tags + "," + aggroTag;
                }
            }

        }

    }
}
