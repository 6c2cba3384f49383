/*
 * Exercises the round trip of animation toggles between the source sets, the user data built from
 * them and the save file under the mods folder. The constructor runs before each test. It points
 * the config at the shared mods folder, deletes any save file an earlier test left and loads set A
 * as the only source. Tests then initialize, change toggles or tags, save, and initialize again to
 * see what was read back.
 */
using System.IO;
using System.Text.Json;
using SL_Anim_Toggle_Tool.Model.SLAL;
using SL_Anim_Toggle_Tool.Services;
using Xunit;

namespace SL_Anim_Toggle_Tool.Tests
{
    public class SLALUserDataManagerTests
    {
        /// <summary>
        /// Set A covers three cases: an Aggressive tag, no such tag, and NotAggressive, which must
        /// not count as aggressive even though it contains the word.
        /// </summary>
        private const string SetAJson = "{\"name\":\"Set A\",\"animations\":["
            + "{\"id\":\"a1\",\"name\":\"Hug\",\"tags\":\"Hug,Aggressive\"},"
            + "{\"id\":\"a2\",\"name\":\"Dance\",\"tags\":\"Dance\"},"
            + "{\"id\":\"a3\",\"name\":\"Kiss\",\"tags\":\"Kiss,NotAggressive\"}]}";
        private const string SetBJson = "{\"name\":\"Set B\",\"animations\":[{\"id\":\"b1\",\"name\":\"Wave\",\"tags\":\"Wave\"}]}";

        private static string SaveFilePath => SaveFilePathIn(TestFolders.ModsFolder);

        /// <summary>
        /// The save file sits at a fixed subpath of whichever mods folder is given, so tests can
        /// predict it for any folder.
        /// </summary>
        private static string SaveFilePathIn(string modsFolder) => Path.Combine(modsFolder, "SLAL JSON Override", "SLALToggles.json");

        public SLALUserDataManagerTests()
        {
            // An earlier test may have switched the config to another folder; resetting it keeps
            // SaveFilePath and the services pointing at the same place.
            TestFolders.UseModsFolder(TestFolders.ModsFolder);
            Directory.CreateDirectory(Path.GetDirectoryName(SaveFilePath));
            // File.Delete is silent when the file is absent but throws when its directory is
            // missing, hence the CreateDirectory first.
            File.Delete(SaveFilePath);
            UseSourceSets(("SetA", SetAJson));
        }

        private static void UseSourceSets(params (string FileName, string Json)[] sets)
        {
            // ToDictionary throws on a repeated file name, so each set passed needs its own name.
            SLALSourceFileReader.SlalFiles = sets.ToDictionary(set => set.FileName, set => JsonSerializer.Deserialize<SLALFile>(set.Json));
        }

        private static SLALUserAnimationData Animation(string fileName, string animationId)
        {
            return SLALUserDataManager.SLALUserDataInstance.UserAnimationSetData[fileName].GetAnimationToggle(animationId);
        }

        [Fact]
        public void SavedToggleComesBackAfterInitialize()
        {
            SLALUserDataManager.InitializeUserData();
            Assert.True(Animation("SetA", "a1").Toggled);
            Assert.True(Animation("SetA", "a1").MarkedSLAggresive);
            Assert.False(Animation("SetA", "a2").MarkedSLAggresive);
            Assert.False(Animation("SetA", "a3").MarkedSLAggresive);

            // Changing a2 before saving and reinitializing shows the value was read from the file
            // rather than rebuilt from defaults.
            Animation("SetA", "a2").Toggled = false;
            SLALUserDataManager.SaveSlalToggledUserData();
            SLALUserDataManager.InitializeUserData();

            Assert.True(File.Exists(SaveFilePath));
            Assert.False(Animation("SetA", "a2").Toggled);
            Assert.True(Animation("SetA", "a1").Toggled);
            Assert.False(Animation("SetA", "a3").MarkedSLAggresive);
        }

        [Fact]
        public void SaveFollowsChangedModsFolder()
        {
            SLALUserDataManager.InitializeUserData();
            string otherModsFolder = TestFolders.NewFolder();
            // Switching folders after initialization checks that the save path is taken from the
            // config current at save time.
            TestFolders.UseModsFolder(otherModsFolder);

            SLALUserDataManager.SaveSlalToggledUserData();

            Assert.True(File.Exists(SaveFilePathIn(otherModsFolder)));
        }

        [Fact]
        public void SavedBlankTagsAreRefilledAndSetsWithoutSourceAreDropped()
        {
            UseSourceSets(("SetA", SetAJson), ("SetB", SetBJson));
            SLALUserDataManager.InitializeUserData();
            // A whitespace-only tag string is saved here; on reload it is expected to be replaced
            // by the source tags while the saved toggle is kept.
            Animation("SetA", "a2").Tags = " ";
            Animation("SetA", "a2").Toggled = false;
            SLALUserDataManager.SaveSlalToggledUserData();

            // Set B is removed from the sources before reloading, so its saved data has no source
            // and is expected to be discarded.
            UseSourceSets(("SetA", SetAJson));
            SLALUserDataManager.InitializeUserData();

            Assert.False(Animation("SetA", "a2").Toggled);
            Assert.Equal("Dance", Animation("SetA", "a2").Tags);
            Assert.False(SLALUserDataManager.SLALUserDataInstance.UserAnimationSetData.ContainsKey("SetB"));
        }

        [Fact]
        public void CorruptSaveFileFallsBackToDefaults()
        {
            // Unparseable JSON in the save file must not stop initialization, which is expected to
            // build defaults from set A instead.
            File.WriteAllText(SaveFilePath, "{ not json");

            SLALUserDataManager.InitializeUserData();

            Assert.True(Animation("SetA", "a2").Toggled);
            Assert.Equal("Hug,Aggressive", Animation("SetA", "a1").Tags);
        }
    }
}
