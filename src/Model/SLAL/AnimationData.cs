using System.Text.Json.Serialization;

namespace SL_Anim_Toggle_Tool.Model.SLAL
{
    public class AnimationData
    {
        [JsonPropertyName("actors")]
        public List<Actor> Actors { get; set; }

        [JsonPropertyName("creature_race")]
        public string CreatureRace { get; set; }

        /// <summary>
        /// Used as the key into user animation data, so ids must be unique within a file.
        /// </summary>
        [JsonPropertyName("id")]
        public string Id { get; set; }

        [JsonPropertyName("name")]
        public string Name { get; set; }

        [JsonPropertyName("sound")]
        public string Sound { get; set; }

        /// <summary>
        /// Holds one comma-separated string; the tag code removes whole entries and appends new
        /// ones after a comma.
        /// </summary>
        [JsonPropertyName("tags")]
        public string Tags { get; set; }

        [JsonPropertyName("stages")]
        public List<AnimationStage> Stages { get; set; }
    }
}
