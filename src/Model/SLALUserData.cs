/*
 * Holds the user's toggle settings for each animation file, keyed by source file name and
 * serialized under "toggleSetData". The public constructor seeds one default entry per loaded
 * source file. The private JSON constructor lets the deserializer fill the dictionary from a save
 * file.
 */
using System.Text.Json;
using System.Text.Json.Serialization;
using SL_Anim_Toggle_Tool.Services;
using SL_Anim_Toggle_Tool.Model.SLAL;

namespace SL_Anim_Toggle_Tool.Model
{
    public class SLALUserData
    {

        #region Properties
        [JsonPropertyName("toggleSetData")]
        public Dictionary<string, SLALUserAnimationSetData> UserAnimationSetData { get; set; } = new Dictionary<string, SLALUserAnimationSetData>();

        #endregion

        /// <summary>
        /// Private, so only the deserializer can create an instance without source files.
        /// </summary>
        [JsonConstructor]
        private SLALUserData() { }

        public SLALUserData(Dictionary<string, SLALFile> slalFiles)
        {
            //COnstructor for building defaults from SLAL Source.
            foreach (var pair in slalFiles)
            {
                // Keys come from another dictionary, so they are distinct and Add cannot hit a
                // duplicate.
                UserAnimationSetData.Add(pair.Key, new SLALUserAnimationSetData(pair.Value, pair.Key));
            }
        }
    }
}
