using System.IO;
using System.Runtime.CompilerServices;
using SL_Anim_Toggle_Tool.Model;
using SL_Anim_Toggle_Tool.Services;
using Xunit;

// The services keep static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SL_Anim_Toggle_Tool.Tests
{
    /// <summary>
    /// Temp folders shared by all tests, so nothing is written into the real home.
    /// </summary>
    public static class TestFolders
    {
        public static readonly string ModsFolder = NewFolder();

        /// <summary>
        /// Runs before UserConfigManager is first touched, since its config file path is fixed then.
        /// </summary>
        [ModuleInitializer]
        internal static void PointApplicationDataAtTemp()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", NewFolder());
        }

        public static string NewFolder()
        {
            string path = Path.Combine(Path.GetTempPath(), "SL_Anim_Toggle_Tool.Tests", Guid.NewGuid().ToString());
            Directory.CreateDirectory(path);
            return path;
        }

        public static void UseModsFolder(string modsFolder)
        {
            UserConfigManager.ConfigDataInstance = new ConfigData { MO2ModDirectory = modsFolder };
        }
    }
}
