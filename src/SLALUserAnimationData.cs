using System.Text.Json.Serialization;

public class SLALUserAnimationData
{
    /// <summary>
    /// Required for deserialization
    /// Do NOT use this constructor. Only here for deserialization
    /// </summary>
    [JsonConstructor]
    private SLALUserAnimationData()
    {
    }

    public SLALUserAnimationData(SL_Anim_Toggle_Tool.Model.SLAL.AnimationData animationData)
    {
        Toggled = true;
        MarkedSLAggresive = HasAggressiveTag(animationData.Tags);
        AnimationId = animationData.Id;
        AnimationName = animationData.Name;
        // Tags start as the source string unchanged; user edits later replace it wholesale.
        Tags = animationData.Tags;
    }

    /// <summary>
    /// Only a tag entry equal to one of the aggressive tags counts, so a longer tag that merely
    /// contains the word does not.
    /// </summary>
    public static bool HasAggressiveTag(string tags)
    {
        return tags.Split(',').Any(tag => tag == SL_Anim_Toggle_Tool.Services.UserConfigManager.SL_AGGRESIVE_TAG || tag == SL_Anim_Toggle_Tool.Services.UserConfigManager.SL_AGGRESIVEDEFAULT_TAG);
    }

    public bool Toggled { get; set; }
    public bool MarkedSLAggresive { get; set; }
    public string AnimationId { get; set; }
    public string AnimationName { get; set; }
    public string Tags { get; set; }
}
