/*
 * Checks that turning user toggle data back into SLAL files drops untoggled animations and appends
 * an aggressive default tag. It seeds one source set, builds user data from it, untoggles one
 * animation and then calls the private static conversion through reflection.
 */
using System.Reflection;
using System.Text.Json;
using SL_Anim_Toggle_Tool.Model.SLAL;
using SL_Anim_Toggle_Tool.Services;
using Xunit;

namespace SL_Anim_Toggle_Tool.Tests
{
    public class SLALFileModBuilderTests
    {
        /// <summary>
        /// BuildModFromUserData ends in a WPF message box, so its conversion step is called directly.
        /// </summary>
        [Fact]
        public void ConversionDropsUntoggledAnimationsAndAddsAggressiveTagsOnce()
        {
            // A fresh mods folder holds no save file, so initialization builds the user data from
            // the source set alone.
            TestFolders.UseModsFolder(TestFolders.NewFolder());
            SLALSourceFileReader.SlalFiles = new Dictionary<string, SLALFile>
            {
                ["SetA"] = JsonSerializer.Deserialize<SLALFile>("{\"name\":\"Set A\",\"animations\":["
                    + "{\"id\":\"a1\",\"name\":\"Hug\",\"tags\":\"Aggressive,Hug\"},"
                    + "{\"id\":\"a2\",\"name\":\"Dance\",\"tags\":\"Dance\"}]}")
            };
            SLALUserDataManager.InitializeUserData();
            SLALUserDataManager.SLALUserDataInstance.UserAnimationSetData["SetA"].GetAnimationToggle("a2").Toggled = false;

            // Invoke(null, null) fits a static method with no parameters; if the method is
            // renamed, GetMethod returns null and the test fails with an exception.
            var files = (Dictionary<string, SLALFile>)typeof(SLALFileModBuilder).GetMethod("convertUserDataToSlalFiles", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);

            AnimationData written = Assert.Single(files["SetA"].Animations);
            // a1 already carried Aggressive, so its tags are kept as they were and
            // AggressiveDefault is appended a single time.
            Assert.Equal("Aggressive,Hug,AggressiveDefault", written.Tags);
        }
    }
}
