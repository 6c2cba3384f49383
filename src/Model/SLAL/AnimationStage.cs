/*
 * Maps one stage entry of an animation JSON file; Timer stays null when the key is missing.
 */
using System.Text.Json.Serialization;

namespace SL_Anim_Toggle_Tool.Model.SLAL
{
    public class AnimationStage
    {
        [JsonPropertyName("number")]
        public int Number { get; set; }

        [JsonPropertyName("timer")]
        public double? Timer { get; set; }

        [JsonPropertyName("sound")]
        public string Sound { get; set; }
    }
}
