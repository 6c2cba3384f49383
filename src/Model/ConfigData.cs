/*
 * Holds the chosen mod directory, which starts empty so directory validation rejects it until the
 * user sets a path.
 */
#nullable enable


namespace SL_Anim_Toggle_Tool.Model
{
    public class ConfigData
    {

        public string MO2ModDirectory { get; set; }

        public ConfigData() {
            MO2ModDirectory = "";
        }
    }
}
