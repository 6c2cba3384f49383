/*
 * Maps one actor entry of an animation JSON file, binding each property to its snake_case key. The
 * nullable values stay null when the key is absent.
 */
using System;
using System.Text.Json.Serialization;

namespace SL_Anim_Toggle_Tool.Model.SLAL
{
    public class Actor
    {
        [JsonPropertyName("add_cum")]
        public int? AddCum { get; set; }

        [JsonPropertyName("stages")]
        public List<ActorStage> Stages { get; set; }

        [JsonPropertyName("type")]
        public string Type { get; set; }

        [JsonPropertyName("race")]
        public string Race { get; set; }
    }
}
