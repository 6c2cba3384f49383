/*
 * Maps a whole animation JSON file, holding its name and its list of animations in file order.
 */
using System.Text.Json.Serialization;

namespace SL_Anim_Toggle_Tool.Model.SLAL
{
    public class SLALFile
    {
        [JsonPropertyName("animations")]
        public List<AnimationData> Animations { get; set; }

        [JsonPropertyName("name")]
        public string Name { get; set; }
    }


}
