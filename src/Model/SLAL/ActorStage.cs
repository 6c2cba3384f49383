/*
 * Maps one per-actor stage entry of an animation JSON file, binding each snake_case key to a
 * property. Every value except Id is nullable and stays null when its key is missing, so a stage
 * can carry only the settings it overrides.
 */
using System.Text.Json.Serialization;

namespace SL_Anim_Toggle_Tool.Model.SLAL
{
    public class ActorStage
    {
        [JsonPropertyName("id")]
        public string Id { get; set; }

        [JsonPropertyName("open_mouth")]
        public bool? OpenMouth { get; set; }

        [JsonPropertyName("silent")]
        public bool? Silent { get; set; }

        [JsonPropertyName("sos")]
        public int? Sos { get; set; }

        [JsonPropertyName("forward")]
        public float? Forward { get; set; }

        [JsonPropertyName("up")]
        public double? Up { get; set; }

        [JsonPropertyName("strap_on")]
        public bool? StrapOn { get; set; }

        [JsonPropertyName("rotate")]
        public int? Rotate { get; set; }
    }
}
