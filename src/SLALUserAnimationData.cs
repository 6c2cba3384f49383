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
        // Only an exact, case-sensitive substring "Aggressive" in the raw tag string sets this, so
        // "aggressive" or a longer tag containing that word are treated differently.
        MarkedSLAggresive = animationData.Tags.Contains("Aggressive");
        AnimationId = animationData.Id;
        AnimationName = animationData.Name;
        // Tags start as the source string unchanged; user edits later replace it wholesale.
        Tags = animationData.Tags;
    }

    public bool Toggled { get; set; }
    public bool MarkedSLAggresive { get; set; }
    public string AnimationId { get; set; }
    public string AnimationName { get; set; }
    public string Tags { get; set; }
}
