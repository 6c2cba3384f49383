/*
 * Tests that the stored MO2 mods folder is loaded from the config file and that folder validation
 * rejects unusable paths. The first test finds the private static config file path by reflection
 * and writes a JSON object holding only MO2ModDirectory there. It then expects initialization to
 * load that value into ConfigDataInstance.
 */
using System.IO;
using System.Reflection;
using System.Text.Json;
using SL_Anim_Toggle_Tool.Services;
using Xunit;

namespace SL_Anim_Toggle_Tool.Tests
{
    public class UserConfigManagerTests
    {
        [Fact]
        public void InitializeConfigDataReadsSavedModsFolder()
        {
            string modsFolder = TestFolders.NewFolder();
            string configFilePath = (string)typeof(UserConfigManager).GetField("configFilePath", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            // The config directory may not exist yet in a fresh temp location, so it is created
            // before writing.
            Directory.CreateDirectory(Path.GetDirectoryName(configFilePath));
            File.WriteAllText(configFilePath, JsonSerializer.Serialize(new { MO2ModDirectory = modsFolder }));

            UserConfigManager.InitializeConfigData();

            Assert.Equal(modsFolder, UserConfigManager.ConfigDataInstance.MO2ModDirectory);
        }

        [Fact]
        public void ValidateMO2DirectoryRefusesBlankAndMissingFolders()
        {
            // A whitespace-only path and a never-created subfolder are both expected to fail,
            // while an existing folder passes.
            Assert.False(UserConfigManager.ValidateMO2Directory(" "));
            Assert.False(UserConfigManager.ValidateMO2Directory(Path.Combine(TestFolders.ModsFolder, "missing")));
            Assert.True(UserConfigManager.ValidateMO2Directory(TestFolders.ModsFolder));
        }
    }
}
